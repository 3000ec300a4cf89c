/*
 * Tests theme choice and the screens that show it. The chosen character and dragon are saved and
 * shown on the character icon, and theme panels open and close. CharactersUI previews one item at
 * a time, locked previews hide until unlocked, and blinkers load images from theme folders.
 * ThemeUI tabs switch content, and TestUnlockUI's debug buttons drive UnlockUI. Characters builds
 * a CharactersUI with one preview of each kind for two tests, and Shown finds the single active
 * preview of a type.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class ThemesTests : GameTest
    {
        [Fact]
        public void TheChosenCharacterIsKeptAcrossARestartAndShownOnItsIcon()
        {
            // The date is fixed before Initialize. With no saved choice the character is Random,
            // which the icon shows with the kid sprite.
            SetDate(6, 15);
            var sprites = Make<SpriteLoader>(s => { s.characterIcon.chef = Resources.Load<Sprite>("Icons/chef"); s.characterIcon.kid = Resources.Load<Sprite>("Icons/kid"); });
            BubbleThemeManager.Instance.Initialize();
            Assert.Equal(CharacterTheme.Random, BubbleThemeManager.Instance.charTheme);
            var icon = Make<CharacterThemeIcon>();
            Assert.Same(sprites.characterIcon.kid, icon.GetComponent<Image>().sprite);

            // Changing the character updates the icon already on screen, without making it again.
            BubbleThemeManager.Instance.SetTheme(CharacterTheme.Chef);
            BubbleThemeManager.Instance.SetTheme(EnemyTheme.Minion_First);
            Assert.Same(sprites.characterIcon.chef, icon.GetComponent<Image>().sprite);
            Assert.Equal(EnemyTheme.Minion_First, BubbleThemeManager.Instance.dragTheme);

            Host.Restart();
            // Initialize runs again after the restart and must read back both saved choices.
            BubbleThemeManager.Instance.Initialize();
            Assert.Equal(CharacterTheme.Chef, BubbleThemeManager.Instance.charTheme);
            Assert.Equal(EnemyTheme.Minion_First, BubbleThemeManager.Instance.dragTheme);
        }

        [Fact]
        public void BubbleThemeUiOpensAndCloses()
        {
            var ui = Make<BubbleThemeUI>(b => b.myTweener = Make<PlaneTweener>(null, b.transform, false), null, false);
            ui.Show();
            Assert.True(ui.myTweener.gameObject.activeSelf);
            ui.Close();
            // Close does not hide the panel at once; half a second of play lets it finish before
            // the check.
            Host.Run(0.5f);
            Assert.False(ui.myTweener.gameObject.activeSelf);
        }

        static CharactersUI Characters()
        {
            return Make<CharactersUI>(c =>
            {
                // Only Kid and Chef previews exist, and the Random check at the end expects Kid.
                foreach (CharacterTheme character in new[] { CharacterTheme.Kid, CharacterTheme.Chef })
                    Make<CharacterThemeDisplayItem>(i => { i.me = character; i.gameObject.AddComponent<TweenMeNonUI>(); Make<SkeletonAnimation>(null, i.transform); }, c.transform);
                Make<DragonThemeDisplayItem>(d => { d.me = EnemyTheme.Minion_First; d.lockOnlyObj = new GameObject("lock"); Make<SkeletonAnimation>(null, d.transform); }, c.transform);
                Make<BabyBirdThemeDisplayItem>(b => { b.me = RescueBirdTheme.FlyAway_Bird_Red; b.gameObject.AddComponent<Animator>(); b.playDisplayAnim = true; }, c.transform);
                Make<AnimalItem>(a => a.me = Animals.Bg_Creature_2, c.transform);
                c.randomChar = Make<RandomCharacterThemeDisplay>(null, c.transform);
            });
        }

        static T Shown<T>(CharactersUI ui) where T : Component
        {
            // GetComponentsInChildren skips inactive objects by default, so Single fails when no
            // preview or more than one preview is active.
            return ui.GetComponentsInChildren<T>().Single();
        }

        [Fact]
        public void TheCharactersScreenShowsOnePreviewAtATime()
        {
            CharactersUI ui = Characters();
            // Before any Show, no character preview is active.
            Assert.Empty(ui.GetComponentsInChildren<CharacterThemeDisplayItem>());
            ui.Show(CharacterTheme.Chef, 0.5f);
            // Running for the duration passed to Show lets the preview reach its full scale of 45
            // on every axis.
            Host.Run(0.5f);
            CharacterThemeDisplayItem chef = Shown<CharacterThemeDisplayItem>(ui);
            Assert.Equal(CharacterTheme.Chef, chef.me);
            Assert.Equal(new Vector3(45, 45, 45), chef.item.transform.localScale);

            // Each Show of another kind replaces the preview before it, which the Single in Shown
            // confirms.
            ui.Show(EnemyTheme.Minion_First);
            Assert.True(Shown<DragonThemeDisplayItem>(ui).lockOnlyObj.activeSelf);
            ui.Show(RescueBirdTheme.FlyAway_Bird_Red);
            Assert.Contains(Shown<BabyBirdThemeDisplayItem>(ui).GetComponent<Animator>().playing, new[] { "Idle", "Happy", "Sad", "Fly_Down" });
            ui.Show(Animals.Bg_Creature_2);
            Assert.Equal(Animals.Bg_Creature_2, Shown<AnimalItem>(ui).me);
            // Bg_Creature_3 has no AnimalItem, so Show only logs that it found none.
            ui.Show(Animals.Bg_Creature_3);
            Assert.Contains("No char found: Bg_Creature_3", logs);

            // Random shows the random overlay over the Kid preview.
            ui.Show(CharacterTheme.Random);
            Assert.True(ui.randomChar.gameObject.activeSelf);
            Assert.Equal(CharacterTheme.Kid, Shown<CharacterThemeDisplayItem>(ui).me);
        }

        [Fact]
        public void LockedPreviewsHideThemselvesWhenOnlyUnlockedOnesShow()
        {
            // Registers the chef's SkeletonAnimation prefab so the item can load its preview.
            Prefab<SkeletonAnimation>("CharacterUI/Players/Chef");
            // With unlockedOnly set, the item hides itself while the chef is still locked.
            var chef = Make<CharacterThemeDisplayItem>(i => { i.me = CharacterTheme.Chef; i.unlockedOnly = true; });
            Assert.False(chef.gameObject.activeSelf);
            // After unlocking up to level 150, enabling the item again shows it, with its loaded
            // preview placed under it.
            LevelPlayerPrefs.SetUnlock(150);
            chef.gameObject.SetActive(true);
            Assert.True(chef.gameObject.activeSelf);
            Assert.Same(chef.transform, chef.item.transform.parent);
        }

        [Fact]
        public void ThemeBlinkersLoadTheirCharactersPictures()
        {
            var character = Make<CharacterThemeImageBlinker>(b => { b.gameObject.AddComponent<Image>(); b.me = CharacterTheme.Vendor; });
            var dragon = Make<DragonImageBlinker>(b => { b.gameObject.AddComponent<Image>(); b.me = EnemyTheme.Boss_MadDoc; });
            // Runs long enough for each blinker to set its first image.
            Host.Run(0.6f);
            // The expected sprite names are built from theme folder and image state, for example
            // the Vendor folder with its Normal images.
            Assert.Equal("GameCharacters/Vendor/Images/Normal/", character.GetComponent<Image>().sprite.name);
            Assert.Equal("Dragons/Boss_MadDoc/Images/Idle/", dragon.GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void TheThemeButtonOpensTheThemeScreenAndTabsSwitchIt()
        {
            SoundPool();
            Make<WelrinorGoogleAnalytics>();
            ThemeUI theme = null;
            theme = Make<ThemeUI>(t =>
            {
                t.plane = Make<PlaneTweener>(null, t.transform, false);
                t.tabContents = new[] { new GameObject("characters"), new GameObject("dragons") };
                // Each tab is given its type and the ThemeUI that manages it.
                t.tabs = new[] { ThemeUI.TabType.CHARACTER, ThemeUI.TabType.DRAGON }
                    .Select(type => Make<TabButton>(b => { b.gameObject.AddComponent<Image>(); b.me = type; b.manager = t; b.selected = Resources.Load<Sprite>("on"); }, t.transform)).ToArray();
            });
            // The theme button opens the plane on the first tab, with the second tab's content
            // hidden.
            Make<ThemeButton>().FireClick();
            Assert.True(theme.plane.gameObject.activeSelf);
            Assert.True(theme.tabContents[0].activeSelf && !theme.tabContents[1].activeSelf);

            // Clicking the second tab swaps the content and gives that tab the selected sprite,
            // while the first tab is expected at a size of 175 by 130.
            theme.tabs[1].GetComponent<Button>().onClick.Invoke();
            Assert.True(theme.tabContents[1].activeSelf && !theme.tabContents[0].activeSelf);
            Assert.Equal("on", theme.tabs[1].GetComponent<Image>().sprite.name);
            Assert.Equal(new Vector2(175, 130), theme.tabs[0].GetComponent<RectTransform>().sizeDelta);
        }

        [Fact]
        public void TheUnlockTestButtonsShowEachUnlockPopup()
        {
            Make<TextStrings>();
            CharactersUI characters = Characters();
            var unlock = Make<UnlockUI>(u => { u.plane = Make<PlaneTweener>(null, u.transform, false); u.nameText = Label<WelrinorText>(u.transform); });
            Make<TestUnlockUI>();
            Host.Step();
            // TestUnlockUI draws GUI buttons, and Witches among the labels shows that the list was
            // drawn.
            Assert.Contains("Witches", Host.GuiLabels);
            // The dragon button picks its dragon at random, so any of the five names passes.
            Host.ClickGui("Dragon");
            Host.Step();
            Assert.True(unlock.plane.gameObject.activeSelf);
            Assert.Contains(unlock.nameText.Get(), new[] { "Dragonred", "Dragonviolet", "Dragongreen", "Dragonbabywitch", "Dragonwitch" });
            Host.ClickGui("Animals");
            Host.Step();
            Assert.StartsWith("Bg Creature ", unlock.nameText.Get());
            // The unlock name is checked again after the strings are loaded for JA.
            TextStrings.Instance.Initialize("JA");
            unlock.UnlockCharacterTheme(CharacterTheme.ShopKeeper);
            Assert.Equal("Character shopkeeper", unlock.nameText.Get());
        }
    }
}
