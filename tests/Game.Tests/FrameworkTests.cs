/*
 * Tests for the shared UI framework: toasts, the loading overlay, the popup canvas and back key,
 * blockable canvases, StopTime, the top bar, several button kinds, overlays, scene and platform
 * markers, orientation, startup and quit, settings, logging, the sound pool, SelfDestroy and
 * ToggleAudio. Frames and time advance through Host.Run, Host.Step and Host.PressKey, and scenes
 * change through SceneManager.LoadScene by index. Private serialized fields are filled through
 * GameTest's Set and Get, and log lines are collected in logs. Several tests call SoundPool first,
 * because button clicks play their sound through it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests : GameTest
    {
        /// <summary>A popup plane with a close button that answers the back key.</summary>
        static WelrinorEscapeButton Popup(string name)
        {
            var plane = Make<PlaneTweener>();
            plane.name = name;
            var close = Make<WelrinorEscapeButton>(null, plane.transform);
            // The close button shuts the plane it belongs to, so the back key works on the plane
            // through this button.
            close.AddOnClick(() => plane.Close());
            return close;
        }

        /// <summary>
        /// Two toasts queue instead of replacing each other. The first shows at full alpha, the
        /// second follows by 4.5 s, and by 9.1 s the toast is hidden and its group deactivated.
        /// </summary>
        [Fact]
        public void ToastsShowOneAfterAnotherThenHide()
        {
            var toast = Make<WelrinorToast>(t =>
            {
                t.textUI = t.gameObject.AddComponent<Text>();
                t.canvasGroup = new GameObject("group").AddComponent<CanvasGroup>();
            });
            toast.ShowWelrinor("a");
            toast.ShowWelrinor("b");
            Host.Run(0.5f);
            Assert.Equal("a", toast.textUI.text);
            Assert.True(toast.canvasGroup.gameObject.activeSelf);
            Assert.Equal(1f, toast.canvasGroup.alpha);
            Host.Run(4f);
            Assert.Equal("b", toast.textUI.text);
            Host.Run(4.6f);
            Assert.False(toast.IsVisible);
            Assert.False(toast.canvasGroup.gameObject.activeSelf);
        }

        /// <summary>
        /// The overlay sits under a DoNotDestroy root so it survives scene loads. Once shown at 0.8
        /// alpha, it stays up through scene 4 and hides when scene 5 loads.
        /// </summary>
        [Fact]
        public void LoadingOverlayStaysOverTheMapAndHidesWhenTheGameLoads()
        {
            var root = Make<DoNotDestroy>();
            var loading = Make<WelrinorLoading>(l =>
            {
                l.content = new GameObject("content");
                l.content.transform.SetParent(l.transform);
                l.bground = l.content.AddComponent<Image>();
            }, root.transform);
            Assert.False(loading.content.activeSelf);
            loading.Show();
            Assert.True(loading.content.activeSelf);
            Assert.Equal(0.8f, loading.bground.color.a, 3);
            SceneManager.LoadScene(4);
            Assert.True(loading.content.activeSelf);
            SceneManager.LoadScene(5);
            Assert.False(loading.content.activeSelf);
        }

        /// <summary>
        /// One Step lets the canvas hide its planes at start-up. Each known popup type opens its
        /// plane, and DIAMOND_SHOP opens ShopUI with the given source. A type the canvas has no
        /// case for only logs "Invalid popup:" with its name. PopupTypeButton opens its own type.
        /// </summary>
        [Fact]
        public void PopupCanvasOpensEachPopupAndLogsTheOneWithoutACase()
        {
            SoundPool();
            var shop = Make<ShopUI>(s => s.content = Make<PlaneTweener>());
            var popups = Make<PopupCanvas>(p =>
            {
                p.settingPlane = Make<PlaneTweener>();
                p.lifeShop = Make<PlaneTweener>();
                p.mogasLeaderboardPlane = Make<PlaneTweener>(m => m.gameObject.AddComponent<MogasLBCanvas>());
            });
            Host.Step();
            Assert.False(popups.lifeShop.gameObject.activeSelf);

            popups.Show(PopupCanvas.PopupType.LIFE_SHOP);
            popups.Show(PopupCanvas.PopupType.SETTING);
            popups.Show(PopupCanvas.PopupType.MOGAS_LEADERBOARD);
            popups.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "Map");
            Assert.True(popups.lifeShop.gameObject.activeSelf);
            Assert.True(popups.settingPlane.gameObject.activeSelf);
            Assert.True(popups.mogasLeaderboardPlane.gameObject.activeSelf);
            Assert.True(shop.content.gameObject.activeSelf);
            Assert.Equal("Map", shop.ShopSource);

            popups.Show(PopupCanvas.PopupType.HOW_TO_PLAY);
            Assert.Contains("Invalid popup:HOW_TO_PLAY", logs);

            popups.settingPlane.gameObject.SetActive(false);
            var button = Make<PopupTypeButton>(b => b.myType = PopupCanvas.PopupType.SETTING);
            button.GetComponent<Button>().onClick.Invoke();
            Assert.True(popups.settingPlane.gameObject.activeSelf);
        }

        /// <summary>
        /// The plane made last counts as the top one. One Escape closes it and leaves the one below
        /// open, and 0.5 s lets the close run.
        /// </summary>
        [Fact]
        public void BackKeyClosesOnlyTheTopPopup()
        {
            SoundPool();
            WelrinorEscapeButton bottom = Popup("bottom"), top = Popup("top");
            Host.PressKey(KeyCode.Escape);
            Host.Run(0.5f);
            Assert.False(top.transform.parent.gameObject.activeSelf);
            Assert.True(bottom.transform.parent.gameObject.activeSelf);
        }

        /// <summary>
        /// With a DisableWelrinorEscape present, Escape must leave the popup open.
        /// </summary>
        [Fact]
        public void BackKeyDoesNothingUnderDisableWelrinorEscape()
        {
            SoundPool();
            WelrinorEscapeButton popup = Popup("popup");
            Make<DisableWelrinorEscape>();
            Host.PressKey(KeyCode.Escape);
            Host.Run(0.5f);
            Assert.True(popup.transform.parent.gameObject.activeSelf);
        }

        /// <summary>
        /// Showing a second blockable canvas turns off the first one's raycaster and sorts the
        /// second above it. Hiding the second gives input back to the first. Hiding the first
        /// restores its own sorting order of 7.
        /// </summary>
        [Fact]
        public void ASecondBlockableCanvasBlocksTheFirstUntilItIsRemoved()
        {
            var first = Make<WelrinorBlockableCanvas>(c => c.GetComponent<Canvas>().sortingOrder = 7);
            var second = Make<WelrinorBlockableCanvas>();
            first.Show();
            second.Show();
            Assert.False(first.GetComponent<GraphicRaycaster>().enabled);
            Assert.True(second.GetComponent<GraphicRaycaster>().enabled);
            Assert.True(second.GetComponent<Canvas>().sortingOrder > first.GetComponent<Canvas>().sortingOrder);
            second.Hide();
            Assert.True(first.GetComponent<GraphicRaycaster>().enabled);
            Assert.False(second.GetComponent<GraphicRaycaster>().enabled);
            first.Hide();
            Assert.Equal(7, first.GetComponent<Canvas>().sortingOrder);
        }

        /// <summary>
        /// Game time stays at scale 0 while any StopTime object is active, and returns to 1 only
        /// when the last one is deactivated.
        /// </summary>
        [Fact]
        public void StopTimeStopsGameTimeWhileAnyOfItsObjectsIsOpen()
        {
            var a = Make<StopTime>();
            var b = Make<StopTime>();
            Assert.Equal(0f, Time.timeScale);
            a.gameObject.SetActive(false);
            Assert.Equal(0f, Time.timeScale);
            b.gameObject.SetActive(false);
            Assert.Equal(1f, Time.timeScale);
        }

        /// <summary>
        /// ShowGift lifts the bar to order 103 on the UI layer and stops its input. Reset drops the
        /// override and turns input back on.
        /// </summary>
        [Fact]
        public void TopBarLiftsItselfOverTheGiftAndBack()
        {
            var bar = Make<TopBar>(t => { t.gameObject.AddComponent<Canvas>(); t.gameObject.AddComponent<GraphicRaycaster>(); });
            bar.ShowGift();
            Canvas canvas = bar.GetComponent<Canvas>();
            Assert.True(canvas.overrideSorting);
            Assert.Equal(103, canvas.sortingOrder);
            Assert.Equal("UI", canvas.sortingLayerName);
            Assert.False(bar.GetComponent<GraphicRaycaster>().enabled);
            bar.Reset();
            Assert.False(canvas.overrideSorting);
            Assert.True(bar.GetComponent<GraphicRaycaster>().enabled);
        }

        /// <summary>
        /// The first handler removes itself while the click is being dispatched, and the second
        /// must still run exactly once. The click plays sfxButton on a single pooled source, and
        /// the button stays locked until its 1 s time has passed.
        /// </summary>
        [Fact]
        public void AButtonTapClicksAndLocksTheButtonForItsTime()
        {
            BaseManager pool = SoundPool();
            Make<WelrinorTween>();
            int clicks = 0;
            var button = Make<WelrinorButtonInteractable>(b => b.time = 1f);
            Action once = null;
            once = () => button.RemoveOnClick(once);
            button.AddOnClick(once);
            button.AddOnClick(() => clicks++);
            button.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1, clicks);
            Assert.Same(pool.sfxButton, pool.GetComponentsInChildren<AudioSource>().Single().clip);
            Assert.False(button.IsInteractable);
            Host.Run(1.1f);
            Assert.True(button.IsInteractable);
        }

        /// <summary>
        /// With sound off, a click creates no audio source in the pool at all.
        /// </summary>
        [Fact]
        public void NoClickSoundWhileSoundIsOff()
        {
            BaseManager pool = SoundPool();
            WelrinorSetting.Instance.userSetting.soundOn = false;
            Make<WelrinorButtonBase>().GetComponent<Button>().onClick.Invoke();
            Assert.Empty(pool.GetComponentsInChildren<AudioSource>());
        }

        /// <summary>
        /// In DOWN mode the help arrow is placed as the button's first child, rotated 180° about z,
        /// and the animator gets the "Help" trigger. HideHelp deactivates the same arrow.
        /// </summary>
        [Fact]
        public void AnimatedButtonShowsAndHidesItsHelpArrow()
        {
            var arrow = new GameObject("arrow", typeof(RectTransform));
            var button = Make<WelrinorButtonAnimated>(b => { b.arrowPrefab = arrow; b.mode = WelrinorButtonAnimated.Mode.DOWN; });
            Host.Step();
            button.ShowHelp();
            Transform shown = button.transform.GetChild(0);
            Assert.True(shown.gameObject.activeSelf);
            Assert.Equal(180f, shown.eulerAngles.z, 1);
            Assert.Contains("Help", button.GetComponent<Animator>().triggers);
            button.HideHelp();
            Assert.False(shown.gameObject.activeSelf);
        }

        /// <summary>
        /// The overlay's private background and target are set by reflection, with the target built
        /// inactive. Show activates the target and disables the background button. A tap runs the
        /// callback and the background's click listeners, and Reset undoes both changes.
        /// </summary>
        [Fact]
        public void OverlayButtonHighlightsItsTargetAndReleasesItOnTap()
        {
            SoundPool();
            bool tapped = false, closed = false;
            var overlay = Make<OverlayButtonController>(o =>
            {
                var bg = o.gameObject.AddComponent<Button>();
                bg.targetGraphic = o.gameObject.AddComponent<Image>();
                bg.onClick.AddListener(() => closed = true);
                Set(o, "darkBGOverlay", bg);
                Set(o, "overlayButton", Make<WelrinorButtonInteractable>(null, o.transform, false));
            });
            var target = Get<WelrinorButtonInteractable>(overlay, "overlayButton");
            overlay.Show(OverlayButtonController.OverlayItem.SPIN_WHEEL, () => tapped = true);
            Assert.True(target.gameObject.activeSelf);
            Assert.False(overlay.GetComponent<Button>().enabled);
            target.FireClick();
            Assert.True(tapped);
            Assert.True(closed);
            overlay.Reset();
            Assert.False(target.gameObject.activeSelf);
            Assert.True(overlay.GetComponent<Button>().enabled);
        }

        /// <summary>
        /// Content tied to MAP starts hidden, shows in scene 4 and hides again in scene 5.
        /// </summary>
        [Fact]
        public void SceneActivatorShowsItsContentOnlyInItsScene()
        {
            var content = new GameObject("content");
            Make<WelrinorSceneActivator>(a =>
            {
                content.transform.SetParent(a.transform);
                a.myLevel = WelrinorSceneActivator.LevelEnum.MAP;
                a.content = new[] { content };
            });
            Assert.False(content.activeSelf);
            SceneManager.LoadScene(4);
            Assert.True(content.activeSelf);
            SceneManager.LoadScene(5);
            Assert.False(content.activeSelf);
        }

        /// <summary>
        /// After one frame the Android and non-iOS markers keep their objects, while the iOS and
        /// non-Android ones are destroyed, so the host runs as Android.
        /// </summary>
        [Fact]
        public void PlatformMarkersKeepOrDropTheirObjectsOnThisAndroidDevice()
        {
            var android = Make<AndroidOnly>();
            var nonIos = Make<NonIosOnly>();
            var ios = Make<IosOnly>();
            var nonAndroid = Make<NonAndroidOnly>();
            Host.Step();
            Assert.True(android != null && nonIos != null);
            Assert.True(ios == null && nonAndroid == null);
        }

        /// <summary>
        /// After 0.1 s only the portrait object is visible, which matches the host's portrait
        /// screen.
        /// </summary>
        [Fact]
        public void OrientationVisibilityFollowsTheScreen()
        {
            var portrait = Make<OrientationVisibility>(o => o.visibleOrientation = DeviceOrientationMonitor.Orientation.PORTRAIT);
            var landscape = Make<OrientationVisibility>(o => o.visibleOrientation = DeviceOrientationMonitor.Orientation.LANDSCAPE);
            Host.Run(0.1f);
            Assert.True(portrait.gameObject.activeSelf);
            Assert.False(landscape.gameObject.activeSelf);
        }

        /// <summary>
        /// Program.Main reads its commands from the console, so feeding "quit" ends the run after
        /// startup. Startup logs the first session and leaves the gem shop closed.
        /// </summary>
        [Fact]
        public void QuittingTheStartSendsTheQuitMessageAndSavesForTheNextStart()
        {
            Console.SetIn(new StringReader("quit\n"));
            Program.Main();
            Assert.Contains("LocalAnalytics: session 1 started", logs);
            Assert.False(ShopUI.Instance.content.gameObject.activeSelf);
            // LocalAnalytics writes the play time only in OnApplicationQuit.
            Assert.Contains("LocalAnalytics.TotalPlaySeconds", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
        }

        /// <summary>
        /// Music turned off must survive a restart, while sound keeps its default of on.
        /// </summary>
        [Fact]
        public void SettingsAreKeptAcrossARestart()
        {
            WelrinorSetting.Instance.userSetting.musicOn = false;
            Host.Restart();
            Assert.False(WelrinorSetting.Instance.userSetting.musicOn);
            Assert.True(WelrinorSetting.Instance.userSetting.soundOn);
        }

        /// <summary>
        /// A WelrinorLoggingLevel component set to WARN takes effect after one frame, dropping Info
        /// and keeping Warn. Lowering the level to DEBUG afterwards does not bring back the dropped
        /// line, and the asserts run after that change.
        /// </summary>
        [Fact]
        public void LoggingLevelSilencesMessagesBelowIt()
        {
            Make<WelrinorLoggingLevel>(l => l.level = WelrinorLog.LoggingLevel.WARN);
            Host.Step();
            WelrinorLog.Info("info");
            WelrinorLog.Warn("warn");
            WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.DEBUG);
            Assert.DoesNotContain("info", logs);
            Assert.Contains("warn", logs);
        }

        /// <summary>
        /// Two plays at once use two sources. After 1.1 s a third play reuses a free source instead
        /// of adding a new one, so there are still two, and both are playing.
        /// </summary>
        [Fact]
        public void SoundPoolPlaysSeveralAtOnceAndReusesFreeSources()
        {
            BaseManager pool = SoundPool();
            AudioClip clip = Resources.Load<AudioClip>("Sounds/pop");
            pool.CreatePlayAudioObject(clip);
            pool.CreatePlayAudioObject(clip, 0.5f, true);
            Assert.Equal(2, pool.GetComponentsInChildren<AudioSource>().Count(s => s.isPlaying));
            Host.Run(1.1f);
            pool.CreatePlayAudioObject(clip);
            AudioSource[] sources = pool.GetComponentsInChildren<AudioSource>();
            Assert.Equal(2, sources.Length);
            Assert.True(sources.All(s => s.isPlaying));
        }

        /// <summary>
        /// The object must still exist at 0.9 s and be destroyed by 1.1 s; Unity's == reports a
        /// destroyed object as null.
        /// </summary>
        [Fact]
        public void SelfDestroyDestroysItsObjectAfterItsLife()
        {
            var s = Make<SelfDestroy>(d => d.Initialize(1f));
            Host.Run(0.9f);
            Assert.True(s != null);
            Host.Run(0.2f);
            Assert.True(s == null);
        }

        /// <summary>
        /// DEACTIVATE hides the object instead of destroying it, and enabling it again restarts the
        /// full 0.5 s from zero: still active at 0.3 s, hidden at 0.6 s.
        /// </summary>
        [Fact]
        public void SelfDestroyDeactivatesAndRestartsItsTimerOnEachEnable()
        {
            var s = Make<SelfDestroy>(d => d.Initialize(0.5f, SelfDestroy.KillType.DEACTIVATE));
            Host.Run(0.6f);
            Assert.False(s.gameObject.activeSelf);
            s.gameObject.SetActive(true);
            Host.Run(0.3f);
            Assert.True(s.gameObject.activeSelf);
            Host.Run(0.3f);
            Assert.False(s.gameObject.activeSelf);
        }

        /// <summary>
        /// The source plays from the start. Toggle(false) disables it. Stopping it by hand before
        /// Toggle(true) makes the final isPlaying prove that the toggle restarts playback.
        /// </summary>
        [Fact]
        public void ToggleAudioTurnsItsSourceOffAndOnAgain()
        {
            var t = Make<ToggleAudio>(a => a.gameObject.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/music"));
            var source = t.GetComponent<AudioSource>();
            Assert.True(source.isPlaying);
            t.Toggle(false);
            Assert.False(source.enabled);
            source.Stop();
            t.Toggle(true);
            Assert.True(source.enabled);
            Assert.True(source.isPlaying);
        }
    }
}
