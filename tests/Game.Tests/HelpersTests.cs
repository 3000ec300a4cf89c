/*
 * Checks the small reusable behaviours: event callers, scale and position tweeners and movers,
 * audio players and the background-music crossfade, layout and safe-area helpers, delayed and
 * toggling helpers, and developer scripts that only log. Each test creates a component with Make
 * and its initializer, then advances game time with Host.Run or Host.Step, loads a scene, or
 * changes the simulated screen with Host.SetScreen, and checks transforms, renderer and audio
 * state or captured logs. Music and Playing support the two music tests: Music builds the manager
 * with its two sources, and Playing picks the one audible source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class HelpersTests : GameTest
    {
        [Fact]
        public void CallUnityActionsFiresItsEventsEachTimeItIsEnabled()
        {
            int calls = 0;
            var ev = new UnityEvent();
            ev.AddListener(() => calls++);
            // The null entry in eventList is tolerated; the listener runs once when the component
            // is first enabled and again on each re-enable, so 1 then 2.
            var c = Make<CallUnityActions>(a => a.eventList = new[] { ev, null });
            Assert.Equal(1, calls);
            c.gameObject.SetActive(false);
            c.gameObject.SetActive(true);
            Assert.Equal(2, calls);
        }

        [Fact]
        public void DoNotDestroyKeepsItsObjectThroughASceneLoad()
        {
            var kept = Make<DoNotDestroy>();
            var plain = new GameObject("plain");
            // Loading scene 4 destroys the plain object, which then compares equal to null as
            // Unity reports destroyed objects, while the DoNotDestroy object survives.
            SceneManager.LoadScene(4);
            Assert.True(kept != null);
            Assert.True(plain == null);
        }

        [Fact]
        public void TweenScaleReachesItsEndScaleOverGameTimeThenCallsBack()
        {
            // With a linear curve from 0 to 2 over 0.5 s the scale is about 1 at 0.25 s; at 0.55 s
            // it sits exactly on 2, the callback has run and IsTweening is false.
            var t = Make<TweenScale>(s => Set(s, "animCurve", Linear()));
            bool done = false;
            t.StartTween(Vector3.zero, new Vector3(2, 2, 2), 0.5f, () => done = true);
            Host.Run(0.25f);
            Assert.InRange(t.transform.localScale.x, 0.9f, 1.1f);
            Host.Run(0.3f);
            Assert.Equal(new Vector3(2, 2, 2), t.transform.localScale);
            Assert.True(done);
            Assert.False(t.IsTweening);
        }

        [Fact]
        public void TweenScaleDelayWaitsBeforeStarting()
        {
            var t = Make<TweenScale>(s => { Set(s, "animCurve", Linear()); Set(s, "from", Vector3.one); Set(s, "to", Vector3.zero); });
            // DelayTween(1f) waits one second before tweening: still idle at 0.9 s, running by 1.1
            // s.
            t.DelayTween(1f);
            Host.Run(0.9f);
            Assert.False(t.IsTweening);
            Host.Run(0.2f);
            Assert.True(t.IsTweening);
        }

        [Fact]
        public void TweenPositionWalksItsPointsAndTheBKeyReplaysThemReversed()
        {
            var points = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 5, 0) };
            var t = Make<TweenPosition>(s => Set(s, "animCurve", Linear()));
            bool done = false;
            // The points are visited in order within 1 second, ending on (10, 5, 0); pressing B
            // replays them backwards and ends at the origin.
            t.Tween(points, 1f, () => done = true);
            Host.Run(1.1f);
            Assert.True(done);
            Assert.Equal(new Vector3(10, 5, 0), t.transform.localPosition);
            Host.PressKey(KeyCode.B);
            Host.Run(1.1f);
            Assert.Equal(Vector3.zero, t.transform.localPosition);
        }

        [Fact]
        public void UnderscoreTweenPositionHidesItsObjectAtTheEndWhenAsked()
        {
            // Each axis has its own curve; with deactiveOnEnd set, the object lands on the last
            // point (0, 4, 0) and is then hidden.
            var t = Make<_TweenPosition>(s =>
            {
                Set(s, "animCurveX", Linear()); Set(s, "animCurveY", Linear()); Set(s, "animCurveZ", Linear());
                Set(s, "deactiveOnEnd", true);
            });
            t.Tween(new List<Vector3> { Vector3.zero, new Vector3(2, 0, 0), new Vector3(0, 4, 0) }, 0.5f);
            Host.Run(0.6f);
            Assert.Equal(new Vector3(0, 4, 0), t.transform.localPosition);
            Assert.False(t.gameObject.activeSelf);
        }

        [Fact]
        public void MoveChaseLandsOnItsTargetEvenWithGameTimeStopped()
        {
            var target = new GameObject("target").transform;
            target.position = new Vector3(6, 3, 0);
            var m = Make<MoveChase>();
            bool done = false;
            // Game time is stopped, so arrival cannot depend on scaled time; the mover still lands
            // exactly on the target, both over 0.5 s and over a very short 0.01 s.
            Time.timeScale = 0f;
            m.Chase(target, 0.5f, () => done = true);
            Host.Run(0.6f);
            Assert.True(done);
            Assert.Equal(new Vector3(6, 3, 0), m.transform.position);

            done = false;
            target.position = new Vector3(1, 1, 0);
            m.Chase(target, 0.01f, () => done = true);
            Host.Run(0.1f);
            Assert.True(done);
            Assert.Equal(new Vector3(1, 1, 0), m.transform.position);
        }

        [Fact]
        public void SetCanvasSettingTakesTheMainCameraAgainAfterASceneLoad()
        {
            var s = Make<SetCanvasSetting>();
            // DontDestroyOnLoad keeps the canvas through the load; its worldCamera is empty before
            // and set afterwards.
            UnityEngine.Object.DontDestroyOnLoad(s);
            Assert.True(s.GetComponent<Canvas>().worldCamera == null);
            // Host.Scenes[4] supplies what scene 4 contains, here one camera.
            Host.Scenes[4] = () => new GameObject("cam").AddComponent<Camera>();
            SceneManager.LoadScene(4);
            Assert.NotNull(s.GetComponent<Canvas>().worldCamera);
        }

        [Fact]
        public void CanvasWorldUtilityConvertsBothWays()
        {
            var scaler = Make<CanvasScaler>(c => c.referenceResolution = new Vector2(1080, 1920));
            var cam = new GameObject("cam").AddComponent<Camera>();
            // With a 1080x1920 reference resolution the world point (1, 2) maps to canvas (192,
            // 384), i.e. 192 canvas units per world unit, and converting back gives exactly (1, 2,
            // 0).
            Vector2 canvas = CanvasWorldUtility.WorldToCanvasPoint(new Vector3(1, 2, 0), scaler, cam);
            Assert.Equal(new Vector2(192, 384), canvas);
            Vector3 world = CanvasWorldUtility.CanvasToWorldPoint(canvas, scaler, cam);
            Assert.Equal(new Vector3(1, 2, 0), world);
        }

        [Fact]
        public void EnvironmentEffectsShowsOnlyTheNamedEffect()
        {
            var rain = new GameObject("rain");
            var snow = new GameObject("snow");
            // The null entry in effects is tolerated; SNOW shows only snow and NONE hides both.
            var fx = Make<EnvironmentEffects>(e => e.effects = new[]
            {
                new EnvironmentEffects.Effect { name = EnvironmentEffects.EffectName.RAIN, obj = rain },
                new EnvironmentEffects.Effect { name = EnvironmentEffects.EffectName.SNOW, obj = snow },
                null,
            });
            fx.ShowEffect(EnvironmentEffects.EffectName.SNOW);
            Assert.False(rain.activeSelf);
            Assert.True(snow.activeSelf);
            fx.ShowEffect(EnvironmentEffects.EffectName.NONE);
            Assert.False(snow.activeSelf);
        }

        [Fact]
        public void TweenImageAlphaFadesItsImageOutOnEnable()
        {
            Image image = Make<TweenImageAlpha>().GetComponent<Image>();
            // The fade runs on the CanvasRenderer alpha, not on image.color, whose alpha stays
            // 255; the renderer alpha is near 0.5 after 1.5 s and 0 after 3.1 s.
            Assert.Equal(new Color(0, 0, 0, 255), image.color);
            Host.Run(1.5f);
            Assert.InRange(image.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
            Host.Run(1.6f);
            Assert.Equal((0f, 255f), (image.canvasRenderer.GetAlpha(), image.color.a));
        }

        [Fact]
        public void JsonTestSavesThenReadsTheSameObjectBack()
        {
            var json = Make<JsonTest>();
            // Save is reached through SendMessage; one step later the object read back is logged
            // with all three nested values.
            json.SendMessage("Save");
            Host.Step();
            Assert.Contains("Read val = [MyObj3: val3=val3, obj1=[MyObj1: val1=val1], obj2=[MyObj2: val2=val2]]", logs);
        }
        /// <summary>
        /// WelrinorSetting is made first because the tests read and change its userSetting.musicOn;
        /// the manager sits under a DoNotDestroy object so it outlives the scene loads, with two
        /// looping sources s1 and s2 for the crossfade.
        /// </summary>
        static BgMusicManager Music()
        {
            Make<WelrinorSetting>();
            var keep = Make<DoNotDestroy>();
            return Make<BgMusicManager>(m =>
            {
                m.s1 = Make<WelrinorAudioSource>(null, m.transform);
                m.s2 = Make<WelrinorAudioSource>(null, m.transform);
                m.s1.loop = m.s2.loop = true;
                m.menuMusic = Resources.Load<AudioClip>("Music/menu");
                m.mapMusic = Resources.Load<AudioClip>("Music/map");
            }, keep.transform);
        }

        static AudioSource Playing(BgMusicManager music)
        {
            // Check() runs on each source before its AudioSource is read; a source counts as
            // audible when playing above volume 0.01, SingleOrDefault gives null when none is and
            // throws when both are, so the checks have to come after any crossfade has settled.
            return new[] { music.s1, music.s2 }.Select(s => { s.Check(); return s.GetComponent<AudioSource>(); }).SingleOrDefault(s => s.isPlaying && s.volume > 0.01f);
        }

        [Fact]
        public void MusicCrossfadesFromTheMenuToTheMapTune()
        {
            // June 15 gives the ordinary tunes: the menu clip after scene 3, then 3.5 s after
            // scene 4 the map clip alone at volume 0.5.
            SetDate(6, 15);
            BgMusicManager music = Music();
            SceneManager.LoadScene(3);
            Host.Run(1f);
            Assert.Same(music.menuMusic, Playing(music).clip);
            SceneManager.LoadScene(4);
            Host.Run(3.5f);
            Assert.Same(music.mapMusic, Playing(music).clip);
            Assert.Equal(0.5f, Playing(music).volume, 2);
        }

        [Fact]
        public void MusicStaysSilentWhileItIsOffAndPlaysTheChristmasTuneInDecember()
        {
            // December 15 with music off leaves nothing audible after scene 3; switching it on and
            // calling UnMute starts the clip named Xmas.
            SetDate(12, 15);
            BgMusicManager music = Music();
            WelrinorSetting.Instance.userSetting.musicOn = false;
            SceneManager.LoadScene(3);
            Host.Run(1f);
            Assert.Null(Playing(music));

            WelrinorSetting.Instance.userSetting.musicOn = true;
            music.UnMute();
            Assert.Equal("Xmas", Playing(music).clip.name);
        }

        [Fact]
        public void PlayAudioOnStartAndPlaneSoundsPlayTheirClips()
        {
            // A 0.5 s delay: still silent at 0.4 s, playing by 0.6 s.
            var start = Make<PlayAudioOnStart>(p => { p.delay = 0.5f; p.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/start"); });
            Host.Run(0.4f);
            Assert.False(start.GetComponent<AudioSource>().isPlaying);
            Host.Run(0.2f);
            Assert.True(start.GetComponent<AudioSource>().isPlaying);

            BaseManager pool = SoundPool();
            pool.open = Resources.Load<AudioClip>("Sounds/open");
            pool.close = Resources.Load<AudioClip>("Sounds/close");
            // PlayPlaneSound plays the pool's open clip when it appears and the close clip when
            // deactivated, in that order, as one-shots on the pool's AudioSource.
            var plane = Make<PlayPlaneSound>();
            Host.Run(0.2f);
            plane.gameObject.SetActive(false);
            Assert.Equal(new[] { pool.open, pool.close }, pool.GetComponent<AudioSource>().oneShots);
        }

        [Fact]
        public void MoveMeFliesToItsDestinationAwardsOnceAndIsGone()
        {
            var target = new GameObject("counter").transform;
            target.position = new Vector3(5, 5, 0);
            int awarded = 0;
            // The coin is given a child object and a 0.5 s travel time; the callback has not run
            // after 1 s, has run exactly once by 3 s, and by then the coin is destroyed.
            var coin = Make<MoveMe>(m => { new GameObject("sparkle").transform.SetParent(m.transform); m.destination = target; m.travelTime = 0.5f; });
            coin.Show(3, () => awarded++);
            Host.Run(1f);
            Assert.Equal(0, awarded);
            Host.Run(2f);
            Assert.Equal(1, awarded);
            Assert.True(coin == null);
        }

        [Fact]
        public void MoveMeManipulatedCurvesToItsDestinationThenFadesAway()
        {
            var target = new GameObject("target").transform;
            target.position = new Vector3(0, 10, 0);
            int done = 0;
            // With a manipulate offset of (3, 0, 0) the star still ends exactly on (0, 10, 0) with
            // its callback run once by 1.5 s, and 0.4 s later it has been destroyed.
            var star = Make<MoveMeManipulated>(m => { m.destination = target; m.travelTime = 1f; m.manipulate = new Vector3(3, 0, 0); });
            star.Show(() => done++);
            Host.Run(1.5f);
            Assert.Equal(1, done);
            Assert.Equal(new Vector3(0, 10, 0), star.transform.position);
            Host.Run(0.4f);
            Assert.True(star == null);
        }

        [Fact]
        public void ShakeEffectStaysWithinItsFactorOfItsPlace()
        {
            // The position must leave its start (10, 10, 0), checked by the 0.0001 lower bound,
            // but stay within the factor of 2.
            var shake = Make<ShakeEffectUI>(e => { e.transform.localPosition = new Vector3(10, 10, 0); Set(e, "factor", 2f); });
            shake.shake = true;
            Host.Run(0.5f);
            Assert.InRange(Vector3.Distance(shake.transform.localPosition, new Vector3(10, 10, 0)), 0.0001f, 2f);
        }

        [Fact]
        public void BlinkersCycleTheirSpritesEveryBlinkTime()
        {
            Sprite[] sprites = { Resources.Load<Sprite>("a"), Resources.Load<Sprite>("b"), Resources.Load<Sprite>("c") };
            var blinker = Make<ImageBlinker>(b => { b.gameObject.AddComponent<Image>(); b.images = sprites; });
            Image image = blinker.GetComponent<Image>();
            // The blinker shows the second sprite after one step, then moves on about every half
            // second and wraps from the third back to the first.
            Host.Step();
            Assert.Same(sprites[1], image.sprite);
            Host.Run(0.55f);
            Assert.Same(sprites[2], image.sprite);
            Host.Run(0.5f);
            Assert.Same(sprites[0], image.sprite);

            // ResourceImageBlinker takes its sprites from the folder path instead of a set list.
            var folder = Make<ResourceImageBlinker>(b => { b.gameObject.AddComponent<Image>(); b.folderPath = "Blink/Stars"; });
            Host.Run(0.6f);
            Assert.Equal("Blink/Stars", folder.GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void LayoutHelpersFollowTheScreenShape()
        {
            GameObject min = new GameObject("min"), max = new GameObject("max");
            var grid = Make<GridLayoutGroup>();
            // The same layout settings are used for both screens: the first picks the min values,
            // spacing (1, 1), and the 1600x2048 screen the max values, spacing (9, 9) and anchored
            // position (0, 90).
            Action<ResolutionLayout> layout = l =>
            {
                Set(l, "isGridLayout", true); Set(l, "layoutGroup", grid);
                Set(l, "minSpacing", new Vector2(1, 1)); Set(l, "maxSpacing", new Vector2(9, 9));
                Set(l, "minPosition", new Vector3(0, 10, 0)); Set(l, "maxPosition", new Vector3(0, 90, 0));
            };
            Make<ResolutionItem>(r => { r.minObj = min; r.maxObj = max; });
            Make<ResolutionLayout>(layout);
            Assert.True(min.activeSelf && !max.activeSelf);
            Assert.Equal(new Vector2(1, 1), grid.spacing);
            var wide = Make<MultiResolution>();
            Host.Step();
            // MultiResolution scales x to 1080 / (480 / 800 * 1920) = 1080 / 1152 = 0.9375.
            Assert.Equal(1080f / (480f / 800f * 1920f), wide.transform.localScale.x, 3);
            // On the tall 1080x2340 screen SetCanvasSetting replaces a matchWidthOrHeight of 0.5
            // with 0; on the 1600x2048 screen it sets 1.
            Host.SetScreen(1080, 2340);
            var canvas = Make<SetCanvasSetting>(c => c.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f);
            Assert.Equal(0f, canvas.GetComponent<CanvasScaler>().matchWidthOrHeight);

            Host.SetScreen(1600, 2048);
            Make<ResolutionItem>(r => { r.minObj = min; r.maxObj = max; });
            GameObject tall = new GameObject("tall"), square = new GameObject("square");
            Make<ResolutionPotraitItem>(r => { r.minObj = tall; r.maxObj = square; });
            Make<ResolutionLayout>(layout);
            canvas = Make<SetCanvasSetting>(c => c.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.5f);
            Assert.True(max.activeSelf && !min.activeSelf);
            Assert.True(square.activeSelf && !tall.activeSelf);
            Assert.Equal(new Vector2(9, 9), grid.spacing);
            Assert.Equal(new Vector2(0, 90), grid.GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(1f, canvas.GetComponent<CanvasScaler>().matchWidthOrHeight);
        }

        [Fact]
        public void BordersAndSafeAreasSetTheirOffsets()
        {
            // A 40 border insets every side, offsetMin (40, 40) and offsetMax (-40, -40); with
            // setHeaderOnly, a new border of 20 moves only the top edge; each change is checked
            // one step later.
            var border = Make<SetBorder>(b => b.border = 40f);
            Host.Step();
            var rt = border.GetComponent<RectTransform>();
            Assert.Equal((new Vector2(40, 40), new Vector2(-40, -40)), (rt.offsetMin, rt.offsetMax));
            border.setHeaderOnly = true;
            border.SetNewBorder(20f);
            Host.Step();
            Assert.Equal((Vector2.zero, new Vector2(0, -20)), (rt.offsetMin, rt.offsetMax));

            // A preset offsetMax of (5, 5) is reset to zero.
            var container = Make<iPhoneXContainer>(c => c.GetComponent<RectTransform>().offsetMax = new Vector2(5, 5));
            Assert.Equal(Vector2.zero, container.GetComponent<RectTransform>().offsetMax);

            // On a 1080x2400 screen with forceUIUpdate, header and footer are placed at y 960 and
            // -960.
            Host.SetScreen(1080, 2400);
            RectTransform header = Make<RectTransform>(), footer = Make<RectTransform>();
            Make<iPhoneXViewManager>(v => { Set(v, "headerRT", header); Set(v, "footerRT", footer); Set(v, "forceUIUpdate", true); });
            Assert.Equal((960f, -960f), (header.anchoredPosition.y, footer.anchoredPosition.y));
        }

        [Fact]
        public void DelayedHelpersActAfterTheirDelay()
        {
            var animator = Make<Animator>();
            // Both helpers act after 1 s: the animator is disabled until then and enabled after;
            // the target, inactive before the helper is made, is active until then and hidden
            // after.
            Make<DelayedAnimator>(d => { d.animators = new[] { animator }; d.delay = 1f; });
            var target = new GameObject("flash");
            target.SetActive(false);
            Make<DelayedDisable>(d => { d.toDisable = new[] { target }; d.delay = 1f; });
            Assert.False(animator.enabled);
            Assert.True(target.activeSelf);
            Host.Run(1.1f);
            Assert.True(animator.enabled);
            Assert.False(target.activeSelf);
        }

        [Fact]
        public void StateTogglersSwitchTheirObjectsBothWays()
        {
            GameObject on = new GameObject("on"), off = new GameObject("off");
            var tweened = Make<TweenMe>();
            // While active, ToggleObjects turns on toEnable and turns off toDisable (seen after
            // 0.5 s); deactivating it reverses both lists.
            var toggle = Make<ToggleObjects>(t => { t.toEnable = new[] { on }; t.toDisable = new[] { off, tweened.gameObject }; });
            Host.Run(0.5f);
            Assert.True(on.activeSelf);
            Assert.False(off.activeSelf);
            Assert.False(tweened.gameObject.activeSelf);
            toggle.gameObject.SetActive(false);
            Assert.False(on.activeSelf);
            Assert.True(off.activeSelf);
            Assert.True(tweened.gameObject.activeSelf);

            // ManageGameObjectState does the same on enable and disable with its own lists; the
            // objects are first set to the opposite states so each change is visible.
            var state = Make<ManageGameObjectState>(m => { Set(m, "enableObjects", new[] { off }); Set(m, "disableObjects", new[] { on }); }, null, false);
            on.SetActive(true);
            off.SetActive(false);
            state.gameObject.SetActive(true);
            Assert.True(off.activeSelf && !on.activeSelf);
            state.gameObject.SetActive(false);
            Assert.True(on.activeSelf && !off.activeSelf);
        }

        [Fact]
        public void DuplicateButtonPassesItsTapOnAfterItsDelay()
        {
            SoundPool();
            int taps = 0;
            var original = Make<WelrinorButtonInteractable>();
            original.AddOnClick(() => taps++);
            // With addDelay the tap reaches the original button only later: no tap at once, one by
            // 0.6 s.
            var copy = Make<DuplicateButton>(d => { d.dupButton = original; d.addDelay = true; });
            copy.FireClick();
            Assert.Equal(0, taps);
            Host.Run(0.6f);
            Assert.Equal(1, taps);
        }

        [Fact]
        public void MeshAnimationAdapterCopiesItsColourToTheText()
        {
            // The adapter first takes the TextMesh colour, then on a later step writes its own
            // colour back to the TextMesh.
            var adapter = Make<MeshAnimationAdapter>(m => m.gameObject.AddComponent<TextMesh>().color = Color.blue);
            Host.Step();
            Assert.Equal(Color.blue, adapter.color);
            adapter.color = Color.white;
            Host.Step();
            Assert.Equal(Color.white, adapter.GetComponent<TextMesh>().color);
        }

        [Fact]
        public void LevelShuffleDryRunPrintsTheShuffleAndWritesNothing()
        {
            // The shuffle logs the level range 101 to 150 and the config file name, but no output
            // folder appears under Application.dataPath.
            Make<EditorLevelShuffle>();
            Host.Step();
            Assert.Contains(logs, l => l.StartsWith("Shuffling [101 , 150]  = "));
            Assert.Contains(logs, l => l.Contains("GameLevelsConfig.csv"));
            Assert.False(Directory.Exists(Path.Combine(Application.dataPath, "Bubble Shooter Original")));
        }

        [Fact]
        public void DeveloperScriptsPrintWhatTheyDo()
        {
            var counter = Make<LoadTimeCounter>();
            counter.StartTime();
            Host.Run(1f);
            counter.StopTime();
            // One second between start and stop is logged as 0.99... or 1..., allowing for frame
            // timing.
            Assert.Contains(logs, l => l.StartsWith("Time taken = 0.99") || l.StartsWith("Time taken = 1"));

            var test = Make<TestStopCoroutines>();
            Host.Step();
            int lines = logs.Count(l => l.EndsWith("--- Cor 1 ----"));
            Assert.True(lines > 0);
            // Deactivating the object stops its coroutine: the count of "Cor 1" lines stays the
            // same after the next step.
            test.gameObject.SetActive(false);
            Host.Step();
            Assert.Equal(lines, logs.Count(l => l.EndsWith("--- Cor 1 ----")));

            var target = new GameObject("t").transform;
            // LTTest is given a MoveMe child, and within one step that MoveMe's CanvasGroup alpha
            // has dropped below 1.
            Make<LTTest>(t => Make<MoveMe>(m => { new GameObject("fx").transform.SetParent(m.transform); m.destination = target; }, t.transform));
            Host.Step();
            Assert.True(Get<CanvasGroup>(FindMoveMe(), "cg").alpha < 1f);
        }

        /// <summary>
        /// Finds the MoveMe created under LTTest so its private CanvasGroup can be read.
        /// </summary>
        static MoveMe FindMoveMe() { return UnityEngine.Object.FindObjectOfType<MoveMe>(); }


        [Fact]
        public void PrintPositionLogsItsPlaceAsAnError()
        {
            // PrintPosition logs its position together with the screen size; only the message text
            // is checked.
            Make<PrintPosition>().transform.position = new Vector3(1, 2, 3);
            Host.Step();
            Assert.Contains("PrintPosition :  Screen[1920x1080]: (1.0, 2.0, 3.0)", logs);
        }
    }
}
