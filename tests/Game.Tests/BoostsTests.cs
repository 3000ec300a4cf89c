/*
 * Tests of the boost system: holding and buying boosts, using them in play through the boost
 * dialog, choosing pre-level boosts, boost buttons and tiles, level-up help, and the store
 * snapshot. Store prepares the item, unlock, level and boost state. Dialog builds a boost dialog
 * with two pack tiles. Playing builds a controller in the middle of a game. Each test calls Store
 * before it builds any UI and then reads counts back from the BoostManager singleton.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class BoostsTests : GameTest
    {
        /// <summary>
        /// Unlocks and selects the same level, 20 by default, before it initializes the boost and
        /// quest managers. After Host.Restart the first test calls it again, so saved counts are
        /// read back.
        /// </summary>
        static BoostManager Store(int level = 20)
        {
            Items();
            LevelPlayerPrefs.SetUnlock(level);
            GlobalData.SetCurrentLevel(level);
            BoostManager.Instance.Initialize();
            WelrinorQuestManager.Instance.Initialize();
            return BoostManager.Instance;
        }

        static BoostDialogUI Dialog()
        {
            Popups();
            return Make<BoostDialogUI>(d =>
            {
                d.content = Make<PlaneTweener>(null, d.transform);
                d.titleText = Label<UnicodeText>(d.transform);
                d.descriptionText = Label<UnicodeText>(d.transform);
                d.icon = Make<Image>(null, d.transform);
                d.imgPrefab = Make<Image>(null, d.transform, false).gameObject;
                // The three power fields share one object. boostPower_PlusBalls is assigned by
                // name through Set.
                d.boostPower_Arrow = d.boostPower_DoubleScore = d.boostPower_ThreeBubble = new GameObject("power");
                Set(d, "boostPower_PlusBalls", new GameObject("plus"));
                // Two pack tiles, for 1 and 5 boosts, go under the dialog content in that order.
                // The no-boosts test reads their costs as 35 and 165 in this order.
                foreach (int count in new[] { 1, 5 })
                    Make<BuyBoostItemUI>(b => { b.count = count; b.icon = b.gameObject.AddComponent<Image>(); b.counterText = Make<TextMeshProUGUI>(null, b.transform); b.costText = Make<TextMeshProUGUI>(null, b.transform); }, d.content.transform);
            });
        }

        static GameplayController Playing()
        {
            // The controller is marked started and loaded, with 20 shots left, a loaded bubble and
            // an arrow. In this state a pressed boost is used in play rather than chosen for the
            // next level.
            return Make<GameplayController>(g => { g.gameStarted = g.allLoadingDone = true; g.RemainBubbleShoot = 20; g._loadedBubble = Make<Bubble>(); g._shootArrow = Make<ArrowController>(); });
        }

        [Fact]
        public void TheInventoryStartsWithOneOfEachIsBoughtWithGemsAndKeptAcrossARestart()
        {
            BoostManager store = Store();
            Assert.Equal(1, store.GetBoostCount(BoostType.Bomb));
            // The player holds no gems yet, so a 5-pack at 165 is refused.
            Assert.False(store.BuyBoost(BoostType.Bomb, 5, 165));
            ItemManager.Instance.AddGems(200, ReasonLabel.Purchased);
            Assert.True(store.BuyBoost(BoostType.Bomb, 5, 165));
            // Traced: 1 + 5 = 6 bombs, and 200 − 165 = 35 gems.
            Assert.Equal((6, 35), (store.GetBoostCount(BoostType.Bomb), ItemManager.Gems));
            // A COLORFUL gift of 2 raises Magic from its starting 1 to 3.
            GiftManager.Instance.GiveGift(new GiftManager.GiftReward(GiftManager.GiftType.COLORFUL, 2, ReasonLabel.SpinWheelGift));
            Assert.Equal(3, store.GetBoostCount(BoostType.Magic));

            Host.Restart();
            Assert.Equal(6, Store().GetBoostCount(BoostType.Bomb));
        }

        [Fact]
        public void AGameplayBoostIsUsedOnTheLoadedBubbleUnlessItWouldBeWasted()
        {
            BoostManager store = Store();
            BoostDialogUI dialog = Dialog();
            GameplayController game = Playing();
            // After 0.6 s the bomb is on the loaded bubble and the only bomb is spent.
            dialog.BoostButtonPressed(BoostType.Bomb);
            Host.Run(0.6f);
            Assert.True(game.HasLoadedBoostBall(20));
            Assert.Equal(0, store.GetBoostCount(BoostType.Bomb));

            store.AddBoost(BoostType.Bomb);
            logs.Clear();
            // A second bomb while one is loaded is refused with a waste toast, and the count stays
            // at 1.
            dialog.BoostButtonPressed(BoostType.Bomb);
            Assert.Equal(1, store.GetBoostCount(BoostType.Bomb));
            Assert.Contains("[Notifications] toast: Boost bomb waste", logs);

            // PeekUp follows the same rule: once peeking is on, a repeat press only raises a
            // toast.
            dialog.BoostButtonPressed(BoostType.PeekUp);
            Host.Run(0.6f);
            Assert.True(game.IsPeeking);
            logs.Clear();
            dialog.BoostButtonPressed(BoostType.PeekUp);
            Assert.Contains("[Notifications] toast: Boost peek waste", logs);
        }

        [Fact]
        public void WithNoneLeftTheDialogOffersPacksAndSendsToTheShopWithoutGems()
        {
            BoostManager store = Store();
            BoostDialogUI dialog = Dialog();
            Playing();
            // Spending the single Magic leaves 0, so the press opens the purchase panel instead of
            // using a boost.
            store.SpendBoost(BoostType.Magic);
            dialog.BoostButtonPressed(BoostType.Magic);
            Assert.True(dialog.content.gameObject.activeSelf);
            Assert.Equal("Magic", dialog.titleText.Get());
            BuyBoostItemUI[] packs = dialog.GetComponentsInChildren<BuyBoostItemUI>();
            Assert.Equal(new[] { "35", "165" }, packs.Select(p => p.costText.text));
            // With no gems, clicking the 5-pack opens the shop rather than buying.
            packs[1].FireClick();
            Assert.True(ShopUI.Instance.content.gameObject.activeSelf);
            ItemManager.Instance.AddGems(200, ReasonLabel.Purchased);
            packs[1].FireClick();
            Host.Run(0.6f);
            Assert.Equal(4, store.GetBoostCount(BoostType.Magic));
        }

        [Fact]
        public void PreLevelBoostsChosenBeforeTheLevelAreGivenWhenItStarts()
        {
            BoostManager store = Store();
            BoostDialogUI dialog = Dialog();
            // The controller is not started, so the presses below choose pre-level boosts.
            GameplayController game = Make<GameplayController>(g => g.RemainBubbleShoot = 20);
            dialog.BoostButtonPressed(BoostType.PlusBalls);
            dialog.BoostButtonPressed(BoostType.Arrow);
            dialog.BoostButtonPressed(BoostType.DoubleScore);
            Assert.True(store.IsPreLevelBoostActivated(BoostType.PlusBalls));
            // Choosing a pre-level boost takes it from the count at once: 1 becomes 0.
            Assert.Equal(0, store.GetBoostCount(BoostType.PlusBalls));
            // A second press on DoubleScore deselects it and returns the boost: 0 becomes 1 again.
            dialog.BoostButtonPressed(BoostType.DoubleScore);
            Assert.Equal(1, store.GetBoostCount(BoostType.DoubleScore));

            game._shootArrow = Make<ArrowController>();
            // Loading the level data and running 2.5 s starts level 20, which hands out the chosen
            // boosts.
            GlobalData.LoadLevelData(true);
            Host.Run(2.5f);
            // Level 20's 29 shots from its config, then 5 more from the pre-level boost.
            Assert.Equal(34, game.RemainBubbleShoot);
            // The Arrow boost has been applied, and the arrow can no longer lengthen.
            Assert.False(game._shootArrow.CanIncreaseLength());
            // The PlusBalls flag is cleared once its shots are given, and the start counts as one
            // play of level 20.
            Assert.False(store.IsPreLevelBoostActivated(BoostType.PlusBalls));
            Assert.Equal(1, LevelUpMonitor.Instance.GetPlayCount(20));
        }

        [Fact]
        public void BoostButtonsAndTilesShowLockCountAndSelection()
        {
            // Level 10 is unlocked, which leaves Bomb usable and Snake still locked.
            BoostManager store = Store(10);
            Make<BoostDialogUI>(d => d.content = Make<PlaneTweener>(null, d.transform));
            BoostButton Button(BoostType boost) => Make<BoostButton>(b =>
            {
                b.myBoost = boost;
                b.gameObject.AddComponent<Image>();
                // Child 0 of each button is this lock object, which the asserts below read.
                new GameObject("lock").transform.SetParent(b.transform);
                b.counterObj = new GameObject("count");
                b.selectedObj = new GameObject("selected");
                b.counterText = Label<WelrinorText>(b.transform);
            }, Make<Image>().transform);
            BoostButton bomb = Button(BoostType.Bomb), snake = Button(BoostType.Snake), plus = Button(BoostType.PlusBalls);
            Assert.Equal("1", bomb.counterText.Get());
            // Unlocked: the count shows and the lock is hidden.
            Assert.True(bomb.counterObj.activeSelf && !bomb.transform.GetChild(0).gameObject.activeSelf);
            Assert.True(snake.transform.GetChild(0).gameObject.activeSelf && !snake.counterText.gameObject.activeSelf);
            // A selected pre-level boost shows its selection mark and hides its counter.
            store.TogglePreLevelBoost(BoostType.PlusBalls, false);
            Assert.True(plus.selectedObj.activeSelf && !plus.counterObj.activeSelf);

            // A Fireball tile marked unlockedOnly hides itself while Fireball is locked at level
            // 10.
            var tile = Make<BoostItem>(i => { i.me = BoostType.Fireball; i.unlockedOnly = true; });
            Assert.False(tile.gameObject.activeSelf);
        }

        [Fact]
        public void LevelUpHelpFollowsThePlaysOfALevel()
        {
            LevelUpMonitor monitor = LevelUpMonitor.Instance;
            monitor.Initialize();
            // After three starts of level 12 the popup is due for 12 only. Extra balls are 0 then,
            // and 10 after eight starts.
            for (int i = 0; i < 3; i++) monitor.LevelStarted(12);
            Assert.True(monitor.CheckLevelUpPopup(12));
            Assert.False(monitor.CheckLevelUpPopup(13));
            Assert.Equal(0, monitor.GetExtraBalls(12));
            for (int i = 0; i < 5; i++) monitor.LevelStarted(12);
            Assert.Equal(10, monitor.GetExtraBalls(12));

            GlobalData.SetCurrentLevel(12);
            GameplayController game = Playing();
            var visibility = Make<LevelUpBoostVisibility>(v =>
            {
                v.content = Make<TweenMe>(null, v.transform);
                var sprite = Make<SpriteRenderer>(s => { s.gameObject.AddComponent<Animator>(); s.gameObject.AddComponent<Button>(); }, v.transform);
                // The field name spriteRendere is used as it stands.
                Set(v, "spriteRendere", sprite);
            });
            // With 20 shots left the help stays hidden. After the shots drop to 10 it appears
            // within 1.1 s.
            Host.Run(2.1f);
            Assert.False(visibility.content.gameObject.activeSelf);
            game.RemainBubbleShoot = 10;
            Host.Run(1.1f);
            Assert.True(visibility.content.gameObject.activeSelf);
        }

        [Fact]
        public void TheStoreSnapshotHoldsLivesGemsSpinsAndBoosts()
        {
            Store();
            ItemManager.Instance.AddGems(42, ReasonLabel.Purchased);
            ItemManager.Instance.AddSpin(2);
            var data = new GameStoreData();
            data.Initialize();
            // Traced: 42 gems added, 4 lives at start, 2 spins added. Snake's 1 is the starting
            // inventory.
            Assert.Equal((42L, 4L, 2L), (data.Gems, data.Life, data.Spin));
            Assert.Contains("\"Gems\":42", data.ToJson());
            Assert.Equal(1, data.Boosts[BoostType.Snake]);
        }
    }
}
