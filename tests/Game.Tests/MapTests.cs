/*
 * Builds a small level map and checks how it shows progress and where its taps lead. `Sprites`
 * provides the level button theme and prefab, and `Map` adds the camera, dialogs, achievement
 * manager and one world of five level buttons, so it must be called after the scores and unlocks
 * it should show are set. Tests then advance time so the buttons lay themselves out, find a button
 * by level id with `Button`, fire clicks and check dialogs, scene indexes, sprites and saved
 * counters. Unlocking and scoring go through `LevelPlayerPrefs`, and the map reads them back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class MapTests : GameTest
    {
        /// <summary>
        /// Registers one default view and a sprite set whose button prefab has a name label, a
        /// background with an `Animation` and three star slots. Each slot holds an inner image
        /// where the filled star sprite can be placed.
        /// </summary>
        static SpriteLoader Sprites()
        {
            return Make<SpriteLoader>(s =>
            {
                s.views = new[] { new SpriteLoader.GameView { levelButton = LevelButtonTheme.Default } };
                s.levelSprites = new[]
                {
                    new SpriteLoader.LevelButtonThemeSet
                    {
                        theme = LevelButtonTheme.Default,
                        currentLevel = Resources.Load<Sprite>("Map/current"),
                        unlockedLevel = Resources.Load<Sprite>("Map/unlocked"),
                        lockedLevel = Resources.Load<Sprite>("Map/locked"),
                        buttonPrefab = Prefab<Transform>("LevelButton", root => Make<SelectLevel>(b =>
                        {
                            b.MapName = Label<WelrinorText>(b.transform);
                            b.bgroundSprite = Make<Image>(i => i.gameObject.AddComponent<Animation>(), b.transform);
                            b.StarContainer = Make<LevelStars>(l => Set(l, "stars", Enumerable.Range(0, 3)
                                .Select(_ => Make<Image>(star => Make<Image>(null, star.transform, false), l.transform)).ToArray()), b.transform);
                        }, root.transform)).gameObject,
                    },
                };
                s.fillStar = Resources.Load<Sprite>("Map/star");
            });
        }

        /// <summary>The map scene: a world of five level buttons seen by the camera, the dialogs and the progress managers.</summary>
        static BranchPairSetup Map()
        {
            Sprites();
            CoreTests.DialogHub();
            GlobalData.LoadLevelData(true);
            WelrinorMapAchievementManager.Instance.Initialize();
            new GameObject("camera").AddComponent<Camera>().tag = "MainCamera";
            // The world covers levels 1 to 5 and gets one button parent per level. The camera
            // visibility component lets the world react to the `MainCamera` created above.
            return Make<BranchPairSetup>(b =>
            {
                b.MapAchievementBoxPrefab = new GameObject("box");
                b.worlds = new[] { Make<MapWorld>(w =>
                {
                    w.gameObject.AddComponent<MyCamVisibility>();
                    w.minLevel = 1;
                    w.maxLevel = 5;
                    var content = new GameObject("content", typeof(RectTransform));
                    content.transform.SetParent(w.transform, false);
                    for (int i = 0; i < 5; i++) Make<LevelButtonParent>(null, content.transform);
                }, b.transform) };
            });
        }

        static SelectLevel Button(int level)
        {
            // `Single` fails if a level has no button or more than one, so tests also catch
            // duplicate buttons.
            return Object.FindObjectsOfType<SelectLevel>().Single(s => s.ID == level);
        }

        [Fact]
        public void TheMapShowsEachLevelWithItsStarsAndLockAndATapOpensItsPlayDialog()
        {
            // A score of 2500 on level 1 is expected to give 2 stars. Unlocking up to 3 makes
            // level 3 the current one, so level 4 cannot be tapped and level 5 shows the locked
            // sprite.
            LevelPlayerPrefs.SetScore(1, 2500);
            LevelPlayerPrefs.SetUnlock(3);
            SceneManager.LoadScene(4);
            Map();
            Host.Run(0.5f);
            Assert.Equal(5, Object.FindObjectsOfType<SelectLevel>().Length);
            Assert.True(Button(1).IsInteractable && Button(3).IsInteractable);
            Assert.False(Button(4).IsInteractable);
            Assert.Equal("Map/current", Button(3).bgroundSprite.sprite.name);
            Assert.Equal("Map/locked", Button(5).bgroundSprite.sprite.name);
            Assert.Equal(2, Button(1).StarContainer.GetComponentsInChildren<Image>().Count(i => i.sprite != null && i.sprite.name == "Map/star"));

            Button(2).FireClick();
            Assert.Equal("Level 2", CoreTests.Dialog().titleText.Get());
            // Confirming the play dialog loads build index 5 with level 2 as current, and lives
            // read 3 afterwards.
            CoreTests.Dialog().GetComponentInChildren<WelrinorDialogButton>().FireClick();
            Host.Step();
            Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(2, GlobalData.GetCurrentLevel());
            Assert.Equal(3, ItemManager.Lifes);
        }

        [Fact]
        public void APlayDialogAskedFromALevelOpensOnTheMapUnlessCancelled()
        {
            SceneManager.LoadScene(5);
            // A play dialog is requested while on build index 5. Returning to the map (4) opens it
            // within 1.2 s unless a `CancelAutoPlayButton` is tapped first.
            LevelSelectController.ShowPlayDialog(2);
            SceneManager.LoadScene(4);
            Map();
            Host.Run(1.2f);
            Assert.Equal("Level 2", CoreTests.Dialog().titleText.Get());

            SceneManager.LoadScene(5);
            LevelSelectController.ShowPlayDialog(3);
            SceneManager.LoadScene(4);
            Map();
            Make<CancelAutoPlayButton>().FireClick();
            Host.Run(1.2f);
            Assert.Null(CoreTests.Dialog());
        }

        [Fact]
        public void ThePlayDialogSendsAPlayerWithoutLivesToTheLifeShop()
        {
            SceneManager.LoadScene(4);
            Map();
            var popups = Popups();
            Host.Run(0.5f);
            // With every life spent, confirming the play dialog keeps the player on the map and
            // opens the life shop.
            ItemManager.Instance.SpendLife(4);
            Button(1).FireClick();
            CoreTests.Dialog().GetComponentInChildren<WelrinorDialogButton>().FireClick();
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
            Assert.True(popups.lifeShop.gameObject.activeSelf);
        }

        [Fact]
        public void ItemsJoinAtTheirLevelsAndTheirHelpShowsOnlyOnTheNewestLevel()
        {
            // The second argument restricts the result to the newest unlocked level (20). So level
            // 4 gives the bomb only when that restriction is off, while level 20 gives the pink
            // bird with it on.
            LevelPlayerPrefs.SetUnlock(20);
            Assert.Equal(BoostType.Bomb, UnlockManager.Instance.ToUnlockBoost(4, false));
            Assert.Equal(BoostType.None, UnlockManager.Instance.ToUnlockBoost(4, true));
            Assert.Equal(RescueBirdTheme.FlyAway_Bird_Pink, UnlockManager.Instance.ToUnlockBabyBirdTheme(20, true));
            Assert.Equal(Animals.None, UnlockManager.Instance.ToUnlockAnimal(20, false));
            Assert.Equal(CharacterTheme.Waitress, UnlockManager.Instance.ToUnlockCharacterTheme(15, false));
        }

        [Fact]
        public void TotalStarsCountTheStarsOfThePlayedLevels()
        {
            GlobalData.LoadLevelData(true);
            // Scores of 3300 and 1300 are expected to give 4 stars over the two played levels. The
            // unlocked but unplayed level 3 is not counted.
            LevelPlayerPrefs.SetScore(1, 3300);
            LevelPlayerPrefs.SetScore(2, 1300);
            LevelPlayerPrefs.SetUnlock(3);
            Sprites();
            CoreTests.DialogHub();
            var counter = Make<TotalStarsCounter>(c => { c.gameObject.AddComponent<Text>(); c.gameObject.AddComponent<WelrinorText>(); });
            Assert.Equal("4", counter.GetComponent<WelrinorText>().Get());
            Make<TotalStarButton>(b => b.counter = counter).FireClick();
            Assert.Equal("You earned 4 stars in 2 levels", CoreTests.Dialog().mainText.Get());
        }

        [Fact]
        public void AnAchievementBoxPaysItsGemsOnceWhenItsLevelIsPassed()
        {
            Items();
            SoundPool();
            WelrinorMapAchievementManager.Instance.Initialize();
            // Level 20 has an achievement box and 21 does not.
            Assert.True(WelrinorMapAchievementManager.Instance.IsAchievementLevel(20));
            Assert.False(WelrinorMapAchievementManager.Instance.IsAchievementLevel(21));
            LevelPlayerPrefs.SetUnlock(11);
            // Level 11 is marked as newly unlocked and its reward as not yet received, so the box
            // for level 10 pays once it opens.
            LevelSelectController.NewUnlockedLevel = 11;
            LevelSelectController.NewLevelRewardRecieved = false;
            var box = Make<MapAchievementBox>(b => Set(b, "animator", b.gameObject.AddComponent<Animator>()));
            box.Initialize(10);
            Host.Run(4f);
            // The box pays 10, 20 or 30 gems, so any of those is accepted.
            Assert.Contains(ItemManager.Gems, new[] { 10, 20, 30 });
            Assert.True(LevelSelectController.NewLevelRewardRecieved);
            Assert.Equal("BoxUnlocked", box.GetComponent<Animator>().playing);
            int gems = ItemManager.Gems;
            // Re-enabling the box and waiting again must not pay a second time, because the reward
            // is already marked as received.
            box.gameObject.SetActive(false);
            box.gameObject.SetActive(true);
            Host.Run(4f);
            Assert.Equal(gems, ItemManager.Gems);
        }

        [Fact]
        public void MenuButtonsLoadTheMenuAndOpenAndCloseThePanel()
        {
            SoundPool();
            // The menu level button loads build index 3.
            Make<MenuLevelButton>().FireClick();
            Host.Step();
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

            // The panel starts hidden, `Show` opens it, and `Close` hides it within half a second.
            var menu = Make<MenuButtonsUI>(m => m.menu = Make<TweenMe>(null, m.transform));
            Assert.False(menu.menu.gameObject.activeSelf);
            menu.Show();
            Assert.True(menu.menu.gameObject.activeSelf);
            menu.Close();
            Host.Run(0.5f);
            Assert.False(menu.menu.gameObject.activeSelf);
        }

        [Fact]
        public void ComingSoonSpeaksOnlyAfterTheLastLevel()
        {
            CoreTests.DialogHub();
            var button = Make<ComingSoonButton>();
            button.FireClick();
            Assert.Null(CoreTests.Dialog());
            // The button stays silent until the unlocked level passes the last one. 5000 is beyond
            // any loaded level.
            LevelPlayerPrefs.SetUnlock(5000);
            button.FireClick();
            Assert.Equal(("Thank you", "All levels completed "), (CoreTests.Dialog().titleText.Get(), CoreTests.Dialog().mainText.Get()));
        }

        [Fact]
        public void CameraVisibilityAndRandomHostsFollowTheMap()
        {
            new GameObject("camera").AddComponent<Camera>().tag = "MainCamera";
            // The object at the origin is in the camera's view and the one at y = 100 is not.
            // Moving it back and calling `Check` makes it visible, and two change events are
            // expected in total.
            var near = Make<MyCamVisibility>();
            var far = Make<MyCamVisibility>(v => v.transform.position = new Vector3(0, 100, 0));
            int changes = 0;
            far.VisibilityChanged += () => changes++;
            Host.Run(0.1f);
            Assert.True(near.isVisbile);
            Assert.False(far.isVisbile);
            far.transform.position = Vector3.zero;
            far.Check();
            Assert.True(far.isVisbile);
            Assert.Equal(2, changes);

            // Exactly one of the three host children is left active.
            var hosts = Make<ShowRandomHost>(h => { for (int i = 0; i < 3; i++) new GameObject("host" + i).transform.SetParent(h.transform); });
            Assert.Single(hosts.hosts, g => g.activeSelf);
        }
    }
}
