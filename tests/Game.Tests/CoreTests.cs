/*
 * Tests of the core services: the dialog hub and its message, pack and buy dialogs, the quit
 * prompt on Escape, lives and gems, billing and packs, the level-up offer, level config loading
 * and parsing, progress and stars, remote config, analytics logging and sprite lookup. DialogHub
 * builds the hub with its three dialog prefabs. Dialog, Buttons and Tap find the showing dialog,
 * read its button labels in order and click one by its label. Tests share state through manager
 * singletons, and many of them check results in the captured log lines.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class CoreTests : GameTest
    {
        /// <summary>
        /// With no parent this returns a prefab named DialogButton, used to clone message buttons.
        /// With a parent it makes a live button there, used as the buy button of the pack and buy
        /// dialogs.
        /// </summary>
        static WelrinorDialogButton DialogButton(Transform parent = null)
        {
            Action<WelrinorDialogButton> label = b => b.myText = Label<WelrinorText>(b.transform);
            return parent == null ? Prefab("DialogButton", label) : Make(label, parent);
        }

        /// <summary>The dialog hub with its three dialog prefabs, as the preloader scene holds it.</summary>
        internal static WelrinorDialog DialogHub()
        {
            Items();
            return Make<WelrinorDialog>(hub =>
            {
                // buttonParent is the dialog's own transform, so its buttons are found among its
                // children by Buttons and Tap.
                hub.dialogUIPrefab = Prefab<WelrinorDialogUI>("Dialog", d =>
                {
                    d.gameObject.AddComponent<PlaneTweener>();
                    d.disableEscape = d.gameObject.AddComponent<DisableWelrinorEscape>();
                    d.buttonPrefab = DialogButton();
                    d.mainText = Label<UnicodeText>(d.transform);
                    d.titleText = Label<UnicodeText>(d.transform);
                    d.closeButton = Make<Button>(null, d.transform);
                    d.buttonParent = d.transform;
                    d.icon = Make<Image>(null, d.transform);
                });
                hub.dialogPackUIPrefab = Prefab<WelrinorPackDialogUI>("PackDialog", d =>
                {
                    d.gameObject.AddComponent<PlaneTweener>();
                    // These six labels are assigned by name. The pack test reads heart, bomb,
                    // color and infinite-life values from them.
                    foreach (string f in new[] { "heartOld", "heartNew", "heartIncrease", "bombCount", "colorCount", "infiniteLifeText" })
                        Set(d, f, Make<TextMeshProUGUI>(null, d.transform));
                    foreach (string f in new[] { "mainText", "titleText", "oldPriceText", "heartIncDescription", "infiniteLifeDescription" })
                        Set(d, f, Label<UnicodeText>(d.transform));
                    d.buyButton = DialogButton(d.transform);
                    Set(d, "noadsObj", new GameObject("noads"));
                    Set(d, "saleFooter", Make<PackSaleFooter>(f =>
                    {
                        Set(f, "saleText", Label<WelrinorText>(f.transform));
                        Set(f, "tweenMe", f.gameObject.AddComponent<TweenMe>());
                    }, d.transform));
                });
                hub.dialogBuyUIPrefab = Prefab<WelrinorBuyDialogUI>("BuyDialog", d =>
                {
                    d.gameObject.AddComponent<PlaneTweener>();
                    d.titleText = Label<WelrinorText>(d.transform);
                    d.descriptionText = Label<WelrinorText>(d.transform);
                    d.icon = Make<Image>(null, d.transform);
                    d.buyButton = DialogButton(d.transform);
                    Set(d, "bonusCoinTxt", Label<WelrinorText>(d.transform));
                    Set(d, "ribbon", new GameObject("ribbon"));
                });
            });
        }

        static string[] Buttons(Component dialog)
        {
            // Labels come back in child order. The message test expects the order given to Show.
            return dialog.GetComponentsInChildren<WelrinorDialogButton>().Select(b => b.myText.Get()).ToArray();
        }

        /// <summary>The message dialog now showing.</summary>
        internal static WelrinorDialogUI Dialog() { return WelrinorDialog.Instance.GetComponentInChildren<WelrinorDialogUI>(); }

        internal static void Tap(Component dialog, string label)
        {
            // Single throws when no button, or more than one, carries the label.
            dialog.GetComponentsInChildren<WelrinorDialogButton>().Single(b => b.myText.Get() == label).FireClick();
        }

        [Fact]
        public void AMessageDialogShowsItsButtonsAndReportsTheOnePressed()
        {
            WelrinorDialog hub = DialogHub();
            string reported = null, reportedText = null;
            // The static Closed callback receives the dialog's main text and the label of the
            // button pressed.
            WelrinorDialog.Closed = (text, button) => { reportedText = text; reported = button; };
            WelrinorDialogUI dialog = hub.Show("Really?", "Title", new[] { "Yes", "No" });
            string subscribed = null;
            dialog.SubscribeClosed(b => subscribed = b);
            Assert.Same(hub.transform, dialog.transform.parent);
            Assert.Equal("Title", dialog.titleText.Get());
            Assert.Equal("Really?", dialog.mainText.Get());
            Assert.Equal(new[] { "Yes", "No" }, Buttons(dialog));

            Tap(dialog, "No");
            // Within 0.5 s both callbacks hear "No", and the dialog object is destroyed, so
            // Unity's null comparison holds.
            Host.Run(0.5f);
            Assert.Equal("No", subscribed);
            Assert.Equal(("Really?", "No"), (reportedText, reported));
            Assert.True(dialog == null);

            // This dialog is destroyed without a press and the scene then changes. The subscriber
            // is never called, so it still holds "No".
            hub.Show("Gone?", "Title", new[] { "Yes" }).SubscribeClosed(b => subscribed = b);
            Host.Step();
            UnityEngine.Object.Destroy(Dialog().gameObject);
            Host.Step();
            UnityEngine.SceneManagement.SceneManager.LoadScene(4);
            Assert.Equal("No", subscribed);
        }

        [Fact]
        public void APackDialogShowsItsContentsAndCountsItsSaleDown()
        {
            WelrinorDialog hub = DialogHub();
            // Welcome pack traced: hearts 4 to 6, shown as +2, five bombs, five colors and 5 hours
            // of infinite life. The price goes on the buy button.
            WelrinorPackDialogUI pack = hub.ShowBuyPack(SeasonalPackManager.PackType.WELCOME, null, "text", AppConfig.GetOrigRewardNumber("WelcomePack"), "Welcome", "$2.99");
            Assert.Equal(("4", "6", "+2"), (pack.heartOld.text, pack.heartNew.text, pack.heartIncrease.text));
            Assert.Equal(("x5", "x5", "5h"), (pack.bombCount.text, pack.colorCount.text, pack.infiniteLifeText.text));
            Assert.Equal("$2.99", pack.buyButton.myText.Get());

            var footer = Get<PackSaleFooter>(pack, "saleFooter");
            footer.StartCounter();
            Host.Run(1.5f);
            string first = Get<WelrinorText>(footer, "saleText").Get();
            Host.Run(2f);
            string later = Get<WelrinorText>(footer, "saleText").Get();
            // The countdown reads "Special deal MM : SS". It changes between 1.5 s and 3.5 s after
            // it starts.
            Assert.Matches(@"^Special deal \d\d : \d\d$", first);
            Assert.NotEqual(first, later);
        }

        [Fact]
        public void ABuyDialogShowsIconTitleDescriptionAndPrice()
        {
            Sprite icon = Resources.Load<Sprite>("Icons/gem");
            // The final true turns the ribbon on, as the last assert checks.
            WelrinorBuyDialogUI buy = DialogHub().ShowBuy(icon, "Gems", "Get gems", "$0.99", null, "25", true);
            Assert.Same(icon, buy.icon.sprite);
            Assert.Equal(("Gems", "Get gems", "$0.99"), (buy.titleText.Get(), buy.descriptionText.Get(), buy.buyButton.myText.Get()));
            Assert.True(Get<GameObject>(buy, "ribbon").activeSelf);
        }

        [Fact]
        public void TheBackKeyWithNoPopupAsksWhetherToQuit()
        {
            WelrinorDialog hub = DialogHub();
            Make<QuitGame>();
            // Escape with no popup open asks Yes/No. A second Escape while it shows adds no other
            // dialog.
            Host.PressKey(KeyCode.Escape);
            Host.Step();
            WelrinorDialogUI dialog = hub.GetComponentInChildren<WelrinorDialogUI>();
            Assert.Equal(new[] { "Yes", "No" }, Buttons(dialog));

            Host.PressKey(KeyCode.Escape);
            Host.Step();
            Assert.Single(hub.GetComponentsInChildren<WelrinorDialogUI>());
            // No closes the prompt without quitting. Only Yes, on a fresh prompt, requests quit.
            Tap(dialog, "No");
            Host.Run(0.5f);
            Assert.False(Host.QuitRequested);
            Host.PressKey(KeyCode.Escape);
            Host.Step();
            Tap(hub.GetComponentInChildren<WelrinorDialogUI>(), "Yes");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void UnlimitedLivesLastTheirHoursUpToTheCap()
        {
            SoundPool();
            ItemManager items = Items();
            // Lives are spent down before infinite life is set, yet 120 minutes of infinite life
            // count as full. Spending during it keeps them full.
            items.SpendLife(3);
            items.SetInfinite(120);
            Assert.True(items.HasInfiniteLife);
            Assert.True(items.IsLifeFull());
            Assert.Equal(120, items.GetInfiniteTimeRemaining().TotalMinutes, 0);
            items.SpendLife(1);
            Assert.True(items.IsLifeFull());
            // 200 hours asked for are cut to MAX_INFINITE_LIFE_HOURS, and moving the clock 101
            // hours ahead ends infinite life.
            items.SetInfinite(200 * 60);
            Assert.Equal(ItemManager.MAX_INFINITE_LIFE_HOURS, items.GetInfiniteTimeRemaining().TotalHours, 0);
            UnbiasedTime.TestOffset = TimeSpan.FromHours(101);
            Assert.False(items.HasInfiniteLife);
        }

        [Fact]
        public void GemsAreAddedAndSpentButNeverOverdrawnAndTheCounterFollows()
        {
            SoundPool();
            ItemManager items = Items();
            var counter = Make<UpdateCoinsUI>(u => u.uiText = Label<WelrinorText>(u.transform));
            // The counter shows the new total after 1.1 s with a thousands separator. 2000 is
            // refused against 1500, and spending 500 leaves 1000.
            items.AddGems(1500, ReasonLabel.LocalGift);
            Host.Run(1.1f);
            Assert.Equal("1,500", counter.uiText.Get());
            Assert.False(items.TrySpendGems(2000, ReasonLabel.BoostBuy));
            Assert.True(items.TrySpendGems(500, ReasonLabel.BoostBuy));
            Host.Run(1.1f);
            Assert.Equal("1,000", counter.uiText.Get());
        }

        [Fact]
        public void BuyingGoesThroughBillingWhichAnswersUnpaidUnlessATestPays()
        {
            WelrinorDialog hub = DialogHub();
            // With billing not yet enabled, BuyItem returns null and shows an "Enable iap" dialog
            // instead. Closing it leaves time running.
            Assert.Null(BuyDialog.Instance.BuyItem("GemMedium"));
            WelrinorDialogUI enable = hub.GetComponentInChildren<WelrinorDialogUI>();
            Assert.Equal(("Enable iap", "Enable billing"), (enable.titleText.Get(), enable.mainText.Get()));
            enable.closeButton.onClick.AddListener(() => enable.ButtonClicked(""));
            enable.closeButton.onClick.Invoke();
            Assert.Equal(1f, Time.timeScale);

            // The buy dialog pauses time. An unpaid tap gives no gems, resumes time, and logs the
            // failure and a toast.
            IWelrinorDialog unpaid = BuyDialog.Instance.BuyItem("GemMedium");
            Assert.Equal(0f, Time.timeScale);
            Tap((Component)unpaid, "$4.99");
            Assert.Equal(0, ItemManager.Gems);
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("[Billing] purchase of GemMedium asked: Purchase not paid", logs);
            Assert.Contains("[Notifications] toast: Purchase failed", logs);

            // A paid GemMedium gives 250 gems and records 5 dollars. The paid answer covers one
            // purchase only, so the next tap adds nothing.
            UM_InAppPurchaseManager.TestPurchaseSucceeds("GemMedium");
            Tap((Component)BuyDialog.Instance.BuyItem("GemMedium"), "$4.99");
            Assert.Equal(250, ItemManager.Gems);
            Assert.Equal(5, LocalAnalytics.Instance.GetDollarsInAppPurchase());
            Tap((Component)BuyDialog.Instance.BuyItem("GemMedium"), "$4.99");
            Assert.Equal(250, ItemManager.Gems);
        }

        [Fact]
        public void APaidPackGivesItsLivesAndHoursAndCountsAsBought()
        {
            DialogHub();
            ItemManager items = ItemManager.Instance;
            BillingManager.Instance.Initialize();
            UM_InAppPurchaseManager.TestPurchaseSucceeds("WelcomePack");
            // The paid Welcome pack raises the life cap to 6, starts infinite life, marks the pack
            // bought and stops ads.
            BillingManager.Instance.Purchase("WelcomePack", "test");
            Assert.Equal(6, ItemManager.CapOfLife);
            Assert.True(items.HasInfiniteLife);
            Assert.True(SeasonalPackManager.Instance.IsPackPurchased(SeasonalPackManager.PackType.WELCOME));
            Assert.False(AdvManager.Instance.CanShowAds());
        }

        [Fact]
        public void TheLevelUpOfferIsTheProductForThePlayersSpending()
        {
            // With no spending the offer is LevelUp1. After 20 dollars it is LevelUp2.
            Assert.Equal("LevelUp1", BuyDialog.Instance.GetProbableLevelUpSku());
            LocalAnalytics.Instance.AddDollarsInAppPurchase(20);
            Assert.Equal("LevelUp2", BuyDialog.Instance.GetProbableLevelUpSku());

            WelrinorDialog hub = DialogHub();
            BillingManager.Instance.Initialize();
            var controller = Make<GameplayController>(c => { c.gameStarted = true; });
            // During a game the level-up button shows the $1.99 offer and turns game touch off.
            Make<LevelUpButton>().FireClick();
            var offer = hub.GetComponentInChildren<WelrinorBuyDialogUI>();
            Assert.Equal("$1.99", offer.buyButton.myText.Get());
            Assert.False(controller.IsGameTouchActive);
        }

        [Fact]
        public void LevelDataComesFromTheBundledCsvWhenTheDownloadFails()
        {
            // When the download fails, the bundled CSV gives 30 levels and a 15-row point table,
            // and an invalid-data line is logged.
            LevelsConfigDownloader.Instance.Initialize();
            GlobalData.LoadLevelData(true);
            Assert.Equal(30, GlobalData.LevelConfigDataMap.Count);
            Assert.Equal(1100, GlobalData.LevelConfigDataMap[1].StarOneScore);
            Assert.Equal(3, GlobalData.PointReward[0, 0]);
            Assert.Equal(15, GlobalData.PointReward.GetLength(0));
            Assert.Contains(logs, l => l.StartsWith("Invalid data. Max level = 5000"));
        }

        [Fact]
        public void TheCachedLevelConfigWinsWhenItsVersionIsNewerAndShortRowsAreSkipped()
        {
            // The first row gives version 2 and the Level row adds no level. The short row "2,10"
            // is skipped with a log line, and Balls comes out as 7 for level 1's row.
            LevelConfigFileData parsed = LevelsConfigDownloader.ParseLevelConfig("version,2\nLevel,a\n1,10,20,30,5,1,2,3,9,0\n2,10\n");
            Assert.Equal(2, parsed.Version);
            Assert.Equal(new[] { 1 }, parsed.Data.Keys);
            Assert.Equal(7, parsed.Data[1].Balls);
            Assert.Contains(logs, l => l.StartsWith("Invalid level config row: "));

            // A cached config stored under this key replaces the data, and GetRawData returns only
            // level 7.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("LevelConfigKeyGameLevelsConfig", "version,2\n7,1,2,3,4,5,6,7,8,9\n");
            Assert.Equal(new[] { 7 }, LevelsConfigDownloader.Instance.GetRawData().Keys);
        }

        [Fact]
        public void ProgressKeepsTheBestScoreGivesStarsAndUnlocksTheNextLevel()
        {
            GlobalData.LoadLevelData(true);
            // A score of 2500 on level 2 gives 2 stars. A lower later score does not replace it.
            LevelPlayerPrefs.SetScore(2, 2500);
            LevelPlayerPrefs.SetUnlock(3);
            Assert.Equal(2, LevelPlayerPrefs.GetStar(2));
            Assert.Equal(3, UnlockManager.Instance.MaxLevelUnlocked);
            LevelPlayerPrefs.SetScore(2, 100);
            Assert.Equal(2500, LevelPlayerPrefs.GetScore(2));
            // SetUnlock returns false for a level that is already unlocked, and an unknown level
            // gives 0 stars.
            Assert.False(LevelPlayerPrefs.SetUnlock(2));
            Assert.Equal(0, LevelPlayerPrefs.GetStar(99, 999999));
        }

        [Fact]
        public void RemoteConfigServesItsDefaultsAndRaisesItsEventForANewConfig()
        {
            ConfigDownloader.Config config = ConfigDownloader.Instance.config;
            Assert.Equal(90, config.setting.MinGap);
            Assert.Equal(18, config.setting.MinGapAdLocation);
            Assert.Equal(1f, AppConfig.ConfigAdjustFactor);
            int raised = 0;
            ConfigDownloader.ConfigUpdated = () => raised++;
            // A null config raises nothing. A new config raises ConfigUpdated once.
            ConfigDownloader.Instance.ConfigDownloaded(null);
            ConfigDownloader.Instance.ConfigDownloaded(new ConfigDownloader.Config());
            Assert.Equal(1, raised);
        }

        [Fact]
        public void AnalyticsHitsAndErrorsReachTheAnalyticsClient()
        {
            WelrinorGoogleAnalytics.Client.SendEventHit("Gems", "Added", "Purchased", 250);
            Assert.Contains(logs, l => l.StartsWith("[GoogleAnalytics] event hit") && l.Contains("Gems") && l.Contains("Added") && l.Contains("Purchased"));
            // After one step, a logged error is also forwarded to the analytics log.
            Host.Step();
            Debug.LogError("Something broke");
            Assert.Contains(logs, l => l.StartsWith("[GoogleAnalytics]") && l.Contains("Something broke"));
        }

        [Fact]
        public void SpriteLoaderHandsOutTheSpriteOfEachThemeAndState()
        {
            var sprites = Make<SpriteLoader>(s =>
            {
                // The field name bomp is used as it stands.
                s.boostIcon.bomp = Resources.Load<Sprite>("Boosts/bomb");
                s.characterIcon.chef = Resources.Load<Sprite>("Characters/chef");
                s.characterCryingIcon.kid = Resources.Load<Sprite>("Characters/kid-crying");
            });
            Assert.Equal("Boosts/bomb", sprites.GetBoostIconSprite(BoostType.Bomb).name);
            Assert.Equal("Characters/chef", sprites.GetCharacterIcon(CharacterTheme.Chef).name);
            // The Waitress theme is expected to get the kid crying sprite.
            Assert.Equal("Characters/kid-crying", sprites.GetCharacterCryingIcon(CharacterTheme.Waitress).name);
            // Random has no icon, so the call returns null and logs the invalid character.
            Assert.Null(sprites.GetCharacterIcon(CharacterTheme.Random));
            Assert.Contains("GetCharacterIcon: Invalid character: Random", logs);
        }
    }
}
