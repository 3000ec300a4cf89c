/*
 * Exercises the gameplay scene from outside: each test builds a minimal level with `Level`, adds
 * the scene controller and menus with `Scene`, then drives public calls and advances simulated
 * time with `Host.Step` and `Host.Run`. Assertions read the resulting scene index, lives, gems,
 * shots left, menu visibility, animation names and log lines. `Level` must run before `Scene` or
 * any helper that reads the current level, because it loads the level data and sets the level
 * number. Private fields on the UI components are wired through `Set` and read back through `Get`.
 * Several tests chain more than one scenario, and each later step depends on state left by the
 * earlier one.
 */
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Welrinor.Level;
using Xunit;

namespace Game.Tests
{
    public class LevelTests : GameTest
    {
        /// <summary>The game scene's managers and the level being played.</summary>
        static GameplayController Level(int level)
        {
            CoreTests.DialogHub();
            // The loading screen's `content` is the background's own object, so
            // `content.activeSelf` shows whether the loading screen is visible.
            Make<WelrinorLoading>(l => { l.bground = Make<Image>(null, l.transform); l.content = l.bground.gameObject; });
            GlobalData.LoadLevelData(true);
            GlobalData.SetCurrentLevel(level);
            LevelPlayerPrefs.SetUnlock(level);
            return Make<GameplayController>(g => { g.gameStarted = true; g.RemainBubbleShoot = 20; });
        }

        /// <summary>
        /// Builds the scene controller with pause, lose and continue menus as children, so tests
        /// can check each menu's active state.
        /// </summary>
        static GameSceneController Scene()
        {
            return Make<GameSceneController>(s =>
            {
                s.PauseMenu = Make<TweenMe>(null, s.transform, false).gameObject;
                s.PauseButton = Make<Button>(null, s.transform);
                s.LoseMenu = Make<CanvasGroup>(null, s.transform, false).gameObject;
                s.ContinueMenu = Make<ContinueUI>(c =>
                {
                    c.gameObject.AddComponent<PlaneTweener>();
                    // The countdown needs both a fill image and a time label;
                    // `TheContinueCountdownEndsTheGameAfterItsNineSeconds` reads the label's text.
                    c.timer = Make<CountdownTimer>(t => { t.fillImage = t.gameObject.AddComponent<Image>(); t.timeText = Make<TextMeshProUGUI>(null, t.transform); }, c.transform, false);
                    c.costText = Make<TextMeshProUGUI>(null, c.transform);
                    c.description = Label<WelrinorText>(c.transform);
                    c.videoBubbleText = Label<WelrinorText>(c.transform);
                    // `myTweener` and `rewardedAd` are private, so they are set through the
                    // reflection helper; the video-continue test reads them back the same way.
                    Set(c, "myTweener", Make<PlaneTweener>(null, c.transform));
                    Set(c, "rewardedAd", Make<TweenMe>(null, c.transform).gameObject);
                }, s.transform, false).gameObject;
                // Gives the continue panel a reference back to the scene, which it needs to end or
                // resume the game.
                s.ContinueMenu.GetComponent<ContinueUI>().gameSceneController = s;
            });
        }

        [Fact]
        public void PauseRestartQuitAndNextLevelDoWhatTheGameMenuSays()
        {
            GameplayController game = Level(3);
            GameSceneController scene = Scene();
            // The first `PauseGame` pauses the game, opens the pause menu and disables the pause
            // button.
            scene.PauseGame();
            Assert.True(game.gamePaused && scene.PauseMenu.activeSelf && !scene.PauseButton.enabled);
            // A second `PauseGame` starts closing the menu, but the game stays paused until the
            // close finishes within the next half second.
            scene.PauseGame();
            Assert.True(game.gamePaused);
            Host.Run(0.5f);
            Assert.False(game.gamePaused || scene.PauseMenu.activeSelf);

            // After one step, the restart is expected to have reloaded build index 5 and to leave
            // 3 lives.
            scene.RestartGameUsingLife();
            Host.Step();
            Assert.Equal((5, 3), (SceneManager.GetActiveScene().buildIndex, ItemManager.Lifes));

            game = Level(3);
            // The loading screen has to outlive the scene change so its `content` can be checked
            // before and after the load.
            Object.DontDestroyOnLoad(WelrinorLoading.Instance.gameObject);
            // Loading build index 4 runs this factory, which stands in for the map scene by
            // creating its `LevelSelectController`.
            Host.Scenes[4] = () => new GameObject("map").AddComponent<LevelSelectController>();
            scene = Scene();
            scene.QuitAndGoHome();
            Assert.Equal("Level quit title", CoreTests.Dialog().titleText.Get());
            // Quitting asks for confirmation first. The first dialog button confirms, and the
            // loading screen stays up until scene 4 has loaded 0.1 s later.
            CoreTests.Dialog().GetComponentsInChildren<WelrinorDialogButton>().First().FireClick();
            Assert.True(WelrinorLoading.Instance.content.activeSelf);
            Host.Run(0.1f);
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
            Assert.False(WelrinorLoading.Instance.content.activeSelf);
        }

        [Fact]
        public void WithoutLivesRestartOpensTheLifeShopAndNextLevelAsksForItsPlayDialog()
        {
            GameplayController game = Level(3);
            PopupCanvas popups = Popups();
            // Spending 4 lives leaves none, so the restart opens the life shop instead of
            // reloading the level.
            ItemManager.Instance.SpendLife(4);
            Scene().RestartGameUsingLife();
            Assert.True(popups.lifeShop.gameObject.activeSelf);

            // `NextLevel` is called on an ended game with level 4 unlocked. It is expected to
            // return to the map (build index 4) and flag that the map should open the play dialog.
            game.gameEnded = true;
            LevelPlayerPrefs.SetUnlock(4);
            Scene().NextLevel();
            Host.Step();
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
            Assert.True(LevelSelectController.needShowPlayDialog);
        }

        [Fact]
        public void ContinuingALostLevelCostsGemsAndGivesBalls()
        {
            GameplayController game = Level(3);
            Popups();
            GameSceneController scene = Scene();
            var cont = scene.ContinueMenu.GetComponent<ContinueUI>();
            scene.ContinueMenu.SetActive(true);
            // Continuing at level 3 costs 50 gems, and the video option stays hidden.
            Assert.Equal("50", cont.costText.text);
            Assert.False(Get<GameObject>(cont, "rewardedAd").activeSelf);
            // With no gems, pressing continue opens the shop instead.
            cont.ContinuePressed();
            Assert.True(ShopUI.Instance.content.gameObject.activeSelf);

            // With 60 gems, a continue leaves 60 - 50 = 10 gems and raises shots from 20 to 29,
            // i.e. 9 extra balls. It also clears `gameEnded` and closes the panel.
            ItemManager.Instance.AddGems(60, ReasonLabel.Purchased);
            game.gameEnded = true;
            cont.ContinuePressed();
            Assert.Equal((10, 29, false), (ItemManager.Gems, game.RemainBubbleShoot, game.gameEnded));
            Assert.False(scene.ContinueMenu.activeSelf);
        }

        [Fact]
        public void PastLevelSixteenALossOffersOneVideoContinueForMoreBalls()
        {
            GameplayController game = Level(20);
            GameSceneController scene = Scene();
            var cont = scene.ContinueMenu.GetComponent<ContinueUI>();
            GameObject video = Get<GameObject>(cont, "rewardedAd");
            scene.ContinueMenu.SetActive(true);
            Assert.True(video.activeSelf);
            // The ball count shown on the video button is the amount the video must add, so later
            // checks are based on it instead of a fixed number.
            int bubbles = int.Parse(cont.videoBubbleText.Get());
            // Lets the panel finish sliding in, so `shown` is its resting position.
            Host.Run(1f);
            Transform panel = Get<PlaneTweener>(cont, "myTweener").transform;
            Vector3 shown = panel.localPosition;
            int shots = game.RemainBubbleShoot;
            game.gameEnded = true;
            cont.RewardedVideoPressed();
            Assert.Equal((shots + bubbles, false, false), (game.RemainBubbleShoot, game.gameEnded, scene.ContinueMenu.activeSelf));
            // The panel position is checked again to confirm it has not moved after the video is
            // watched.
            Assert.Equal(shown, panel.localPosition);
            // The reward is announced through a notification toast that names the same ball count.
            Assert.Contains("[Notifications] toast: +" + bubbles + " balls", logs);

            game.gameEnded = true;
            // Reopening the panel after a second loss hides the video, so the video continue is
            // offered once per level.
            scene.ContinueMenu.SetActive(true);
            Assert.False(video.activeSelf);
        }

        [Fact]
        public void TheContinueCountdownEndsTheGameAfterItsNineSeconds()
        {
            GameplayController game = Level(3);
            GameSceneController scene = Scene();
            scene.ContinueMenu.SetActive(true);
            // At 8.5 s the label already reads "0" but the game is still running. By 9.5 s the
            // game has ended and the lose menu is shown.
            Host.Run(8.5f);
            Assert.False(game.gameEnded);
            Assert.Equal("0", scene.ContinueMenu.GetComponent<ContinueUI>().timer.timeText.text);
            Host.Run(1f);
            Assert.True(game.gameEnded);
            Assert.True(scene.LoseMenu.activeSelf);
        }

        [Fact]
        public void LevelPlayIsReportedWithItsNumber()
        {
            Level(200);
            // Each start adds one to a per-level play counter kept in PlayerPrefs under the level
            // number.
            LevelPlayMonitor.Instance.LevelStarted(200);
            Assert.Equal(1, PlayerPrefs.GetInt("LocalAnalytics.LevelPlays.200"));
            LevelPlayMonitor.Instance.LevelFinished(true, false, 5000);
            LevelPlayMonitor.Instance.LevelFinished(false, false, 10);
            // Both a win and a loss are sent as analytics events whose label pads the level number
            // to four digits ("Level-0200").
            Assert.Contains(logs, l => l.StartsWith("[GoogleAnalytics] event hit") && l.Contains("Win") && l.Contains("Level-0200"));
            Assert.Contains(logs, l => l.StartsWith("[GoogleAnalytics] event hit") && l.Contains("Lose") && l.Contains("Level-0200"));
            // A level number outside the loaded data is rejected with a logged error instead of
            // being counted.
            LevelPlayMonitor.Instance.LevelStarted(6000);
            Assert.Contains("LevelStarted: Invalid level: 6000", logs);
        }

        [Fact]
        public void BannersShowAndStarsFall()
        {
            Make<TextStrings>();
            Make<GUIAnimSystem>();
            var effects = Make<TextEffects>(t =>
            {
                t.gameOver = Make<GEAnim>(null, t.transform, false);
                t.win = Make<GEAnim>(null, t.transform, false);
                t.combo = Make<GEAnim>(null, t.transform, false);
                t.winsfxEffect = Make<AudioSource>(null, t.transform, false);
                t.comboText = Make<TextMeshProUGUI>(null, t.transform);
                t.comboCountText = Make<TextMeshProUGUI>(null, t.transform);
            });
            // Time scale is zero, yet the game-over callback still fires within 4 s of simulated
            // time, so these banners must run on unscaled time. The scale is restored at the end
            // because later steps depend on it.
            Time.timeScale = 0f;
            effects.Combo(4);
            Assert.True(effects.combo.gameObject.activeSelf && effects.combo.movedIn);
            // The combo text is drawn from a fixed set of praise words, so the test accepts any
            // one of them.
            Assert.Contains(effects.comboText.text, new[] { "Good", "Cute", "Wonderful", "Great", "Awesome", "Lovable" });
            bool over = false;
            effects.GameOver(() => over = true);
            Assert.True(effects.gameOver.movedIn);
            Host.Run(4f);
            Assert.True(over);
            Assert.False(effects.combo.gameObject.activeSelf);
            // After the game-over banner finishes, the GUI animation speed is expected to be back
            // at 1.
            Assert.Equal(1f, GUIAnimSystem.Instance.m_GUISpeed);
            Time.timeScale = 1f;

            var star = Make<StarParticle>(s => s.gameObject.AddComponent<Rigidbody2D>());
            Host.Step();
            var rect = star.GetComponent<RectTransform>();
            // A star pushed below the bottom (y = -801) is expected to be put back with y between
            // 190 and 300 on the next step.
            rect.anchoredPosition = new Vector2(0, -801);
            Host.Step();
            Assert.InRange(rect.anchoredPosition.y, 190f, 300f);
        }

        [Fact]
        public void TheLevelPicksItsHeroEnemyBirdsAndBackground()
        {
            GameplayController game = Level(25);
            // The date is set through the test helper before any spawner runs.
            SetDate(6, 15);
            // The chosen theme is Kid, so of the Kid and Chef spawners only the Kid one is
            // expected to produce a character. The resource factories below provide the prefabs
            // those spawners load.
            BubbleThemeManager.Instance.SetTheme(CharacterTheme.Kid);
            Host.Prefabs["Players/Kid"] = () => Make<CharacterItem>(c =>
            {
                c.spineAnimator = c.gameObject.AddComponent<SkeletonAnimation>();
                c.handSpineAnimator = Make<SkeletonAnimation>(null, c.transform);
                Set(c, "shadow", Make<SpriteRenderer>(null, c.transform, false).gameObject);
            }).gameObject;
            Host.Prefabs["Enemies/Minion_First"] = () => Make<DragonItem>(d => d.gameObject.AddComponent<WelrinorAudioSource>()).gameObject;
            var manager = Make<LevelCharacterManager>(m =>
            {
                foreach (CharacterTheme hero in new[] { CharacterTheme.Kid, CharacterTheme.Chef })
                    Make<CharacterItemSpawner>(s => s.me = hero, m.transform);
                Make<DragonItemSpawner>(d => { d.me = EnemyTheme.Minion_First; d.dragonPath = new[] { m.transform, m.transform, m.transform }; }, m.transform);
                Make<BabyBirdItem>(b => b.me = RescueBirdTheme.Attacking_Bird_First, m.transform, false);
                Make<BabyBirdController>(b => { b.gameObject.AddComponent<WelrinorAudioSource>(); b.gameObject.AddComponent<MovingQueue>(); }, m.transform, false);
            });
            Assert.Equal(CharacterTheme.Kid, manager.selectedCharacter.me);
            Assert.NotNull(manager.selectedDragon);
            Assert.Equal(3, manager.dragonPath.Length);
            Host.Step();
            Assert.True(manager.selectedCharacter.gameObject.activeSelf);
            // Only one `CharacterItem` exists under the spawners, including inactive ones, so the
            // Chef spawner created nothing.
            Assert.Single(manager.selectedCharacter.transform.parent.GetComponentsInChildren<CharacterItem>(true));
            // With the default 20 shots, continuing plays "Idle". With 3 shots left, the hand
            // plays "NormalTense".
            game.GameContinued();
            Assert.Equal("Idle", manager.selectedCharacter.spineAnimator.AnimationName);
            game.RemainBubbleShoot = 3;
            game.GameContinued();
            Assert.Equal("NormalTense", manager.selectedCharacter.handSpineAnimator.AnimationName);
            var face = Make<CharacterCryingFace>(c => c.gameObject.AddComponent<Image>(), null, false);
            SpriteLoader.Instance.characterCryingIcon.shopKeeper = Resources.Load<Sprite>("Icons/kid-crying");
            face.gameObject.SetActive(true);
            Assert.Equal("Icons/kid-crying", face.GetComponent<Image>().sprite.name);

            SoundPool();
            LevelCharacterManager.SpawnBabyBirdAt(new Vector3(1, 1, 0), RescueBirdTheme.FlyAway_Bird_Red);
            // Counts the active controllers plus the inactive ones (the inactive ones are counted
            // twice over the two calls, once per call that includes them). The total of 2 means
            // the spawn added one bird next to the inactive template.
            Assert.Equal(2, manager.GetComponentsInChildren<BabyBirdController>().Length + manager.GetComponentsInChildren<BabyBirdController>(true).Count(b => !b.gameObject.activeSelf));

            var music = Make<BgMusicManager>(b => { b.s1 = b.gameObject.AddComponent<WelrinorAudioSource>(); b.s2 = Make<WelrinorAudioSource>(null, b.transform); });
            // The level uses the first and only view. Its background sprite and wall colour are
            // applied as the theme manager is created, and its music clip ends up on one of the
            // two music sources within a second.
            SpriteLoader.Instance.views = new[] { new SpriteLoader.GameView { topBgName = "Backgrounds/farm", bgClipName = "Music/farm", wallColor = WallColor.BLUE } };
            var theme = Make<LevelThemeManager>(t =>
            {
                Set(t, "topBgs", new[] { t.gameObject.AddComponent<SpriteRenderer>(), Make<SpriteRenderer>(null, t.transform), Make<SpriteRenderer>(null, t.transform) });
                Set(t, "walls", new[] { Make<SpriteRenderer>(null, t.transform) });
            });
            Assert.Equal("Backgrounds/farm", Get<SpriteRenderer[]>(theme, "topBgs")[0].sprite.name);
            Assert.Equal(Color.blue, Get<SpriteRenderer[]>(theme, "walls")[0].color);
            // The clip may land on either `s1` or `s2`, so the check accepts either source that
            // has a clip.
            Host.Run(1f);
            Assert.Contains("Music/farm", new[] { music.s1.clip, music.s2.clip }.Where(c => c != null).Select(c => c.name));
        }

        [Fact]
        public void ALandedBirdComesToRestAndIsSadWhenTheLevelIsLost()
        {
            GameplayController game = Level(3);
            SoundPool();
            var manager = Make<LevelCharacterManager>(m =>
            {
                Make<CharacterItem>(null, m.transform, false);
                Make<BabyBirdItem>(b => { b.me = RescueBirdTheme.FlyAway_Bird_Red; b.gameObject.AddComponent<SkeletonAnimation>(); }, m.transform, false);
                Make<BabyBirdController>(b => { b.gameObject.AddComponent<WelrinorAudioSource>(); b.gameObject.AddComponent<MovingQueue>(); b.landingAreas = new[] { Make<Image>(null, m.transform) }; }, m.transform, false);
            });
            LevelCharacterManager.SpawnBabyBirdAt(new Vector3(1, 1, 0), RescueBirdTheme.FlyAway_Bird_Red);
            // Three seconds let the spawned bird fly to its single landing area and settle into
            // "Idle". A loss after a continue switches it to "Sad" within 1.1 s.
            Host.Run(3f);
            BabyBirdController bird = manager.GetComponentsInChildren<BabyBirdController>().Single();
            Assert.Equal("Idle", bird.spineAnimator.AnimationName);
            game.GameOverAfterContinue();
            Host.Run(1.1f);
            Assert.Equal("Sad", bird.spineAnimator.AnimationName);
        }

        [Fact]
        public void BubbleBurstsComeFromThePoolInTheirColour()
        {
            Host.Prefabs["Burst"] = () => Make<ParticleSystem>(null, null, false).gameObject;
            var spawner = Make<BubblePfxSpawner>(b =>
            {
                Set(b, "bubbleBurstParticle", Resources.Load<GameObject>("Burst"));
                Set(b, "bubbleBurstColors", new[] { Color.blue });
                Set(b, "bubbleBurstGradient", new[] { new Gradient() });
            });
            // One step lets the spawner fill its pool: ten children exist afterwards, and only the
            // one spawned burst is active.
            Host.Step();
            spawner.SpawnColoredParticleEffect(0, new Vector3(2, 3, 0));
            ParticleSystem burst = spawner.GetComponentsInChildren<ParticleSystem>().Single();
            // The burst takes the colour at index 0, is placed at the requested position and is
            // playing.
            Assert.Equal((Color.blue, new Vector3(2, 3, 0), true), (burst.startColor, burst.transform.position, burst.isPlaying));
            Assert.Equal(10, spawner.transform.childCount);
        }

        [Fact]
        public void TutorialsAndNewBallCardsShowOnTheirLevels()
        {
            // On level 1 the help shows the aim tutorial. It pauses the game, sets the loaded and
            // waiting bubbles to blue and yellow, and starts the tutorial animator.
            GameplayController game = Level(1);
            game._loadedBubble = Make<Bubble>();
            game._waitingBubble = Make<Bubble>();
            game._shootArrow = Make<ArrowController>();
            Host.Prefabs["Tutorials/Tutorial-Aim"] = () => Make<Animator>().gameObject;
            NewBallHelper Helper() => Make<NewBallHelper>(h =>
            {
                h.content = Make<PlaneTweener>(null, h.transform);
                h.tutorialParent = Make<Button>(null, h.transform).gameObject;
                h.icon = Make<Image>(null, h.transform);
                h.title = Label<WelrinorText>(h.transform);
                h.description = Label<WelrinorText>(h.transform);
            });
            Helper().ShowLevelHelp();
            Assert.True(game.gamePaused);
            Assert.Equal((Colors.ColorType.BLUE, Colors.ColorType.YELLOW), (game._loadedBubble.color, game._waitingBubble.color));
            Assert.Contains(Object.FindObjectsOfType<Animator>(), a => a.GetBool("Play_Tutorial"));

            // Level 6 shows a new-ball card instead of the tutorial.
            GlobalData.SetCurrentLevel(6);
            NewBallHelper card = Helper();
            card.ShowLevelHelp();
            Assert.Equal(("New ball", "Thunder ball"), (card.title.Get(), card.description.Get()));
            bool closed = false;
            // `Close` runs the callback given to `ShowLevelHelp` and destroys the card within half
            // a second. The destroyed card then compares equal to null under Unity's equality
            // rules.
            card.ShowLevelHelp(() => closed = true);
            card.Close();
            Host.Run(0.5f);
            Assert.True(card == null && closed);
        }

        [Fact]
        public void BirdHelpExplainsTheBoostOpenedOnThisLevel()
        {
            // Level 4 opens the bomb boost, so the help heading and first line describe the bomb.
            Level(4);
            var help = Make<BirdHelp>(b =>
            {
                b.gameObject.AddComponent<Image>();
                b.blinker = b.gameObject.AddComponent<ImageBlinker>();
                b.t1 = Label<WelrinorText>(b.transform);
                b.t2 = Label<WelrinorText>(b.transform);
                b.heading = Label<WelrinorText>(b.transform);
            });
            Assert.Equal(("Bomb", "Bomb details"), (help.heading.Get(), help.t1.Get()));
        }

        [Fact]
        public void GameTouchIsOffWhileDisableGameTouchIsActive()
        {
            GameplayController game = Level(3);
            var block = Make<DisableGameTouch>();
            // A step lets the blocker register. Touch stays off while it is active and comes back
            // as soon as its object is deactivated.
            Host.Step();
            Assert.False(game.IsGameTouchActive);
            block.gameObject.SetActive(false);
            Assert.True(game.IsGameTouchActive);
        }
    }
}
