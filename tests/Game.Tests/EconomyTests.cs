/*
 * Tests for the game's economy: lives and their refill timer, buying lives with gems, flying
 * coins, notifications, the free-life bonus, shop rows and sales, the gem dialog, seasonal and
 * no-ads objects, and the billing test button. Each test builds only the components it needs,
 * drives frames through Host.Run and Host.Step, and moves the game clock with
 * UnbiasedTime.TestOffset. Items() loads the player's saved items, and Host.Restart reloads them,
 * so the tests can check that values persist. Every count of lives rests on the cap of 4 that
 * GameTest sets.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class EconomyTests : GameTest
    {
        /// <summary>
        /// Moves the game clock to noon on the coming Saturday, or three days after it, and it
        /// moves only the clock the game reads. For example, on a Wednesday (3): (6 - 3 + 7) % 7 =
        /// 3 days to Saturday, or 6 days with saturday false. On a Saturday the sum is 0, so the
        /// target is today's noon, and the offset is negative if noon has already passed.
        /// </summary>
        static void Weekend(bool saturday)
        {
            DateTime now = DateTime.Now;
            int toSaturday = ((int)DayOfWeek.Saturday - (int)now.DayOfWeek + 7) % 7 + (saturday ? 0 : 3);
            UnbiasedTime.TestOffset = now.Date.AddDays(toSaturday).AddHours(12) - now;
        }

        /// <summary>
        /// Spending one life starts the refill countdown. A clock moved 16 minutes ahead must
        /// refill to 4/4. Infinite lives clear the counter text, show ∞, and run their own timer in
        /// hours. Both the infinite state and the gems must survive Host.Restart.
        /// </summary>
        [Fact]
        public void LifeDisplaysShowLivesCapCountdownRefillAndTheInfiniteSignKeptAcrossARestart()
        {
            ItemManager items = Items();
            var counter = Make<LifeCounter>(c => { c.gameObject.AddComponent<Text>(); c.showTotal = true; });
            var cap = Label<MaxLifeCounter>();
            var timer = Make<LifeTimer>(t => { t.lifeTimerText = Label<UnicodeManualText>(t.transform); t.lifeCountText = Label<WelrinorText>(t.transform); });
            Host.Step();
            Assert.Equal("4/4", counter.GetComponent<WelrinorText>().Get());
            Assert.Equal("4", cap.Get());
            Assert.Equal("Full", timer.lifeTimerText.Get());

            items.SpendLife(1);
            Host.Run(1.1f);
            Assert.Equal("3/4", counter.GetComponent<WelrinorText>().Get());
            // Either 15 or 16 is accepted, because the countdown may have ticked down a second
            // before this read.
            Assert.Matches("^1[56]:[0-5][0-9]$", timer.lifeTimerText.Get());
            UnbiasedTime.TestOffset = TimeSpan.FromMinutes(16);
            Host.Run(1.1f);
            Assert.Equal("4/4", counter.GetComponent<WelrinorText>().Get());

            items.SpendLife(1);
            items.SetInfinite(90);
            Host.Run(1.1f);
            Assert.Equal("", counter.GetComponent<WelrinorText>().Get());
            Assert.Equal("∞", timer.lifeCountText.Get());
            Assert.Matches("^1:(29|30):[0-5][0-9]$", timer.lifeTimerText.Get());
            items.AddGems(30, ReasonLabel.Purchased);
            Host.Restart();
            Assert.True(Items().HasInfiniteLife);
            Assert.Equal(30, ItemManager.Gems);
        }

        /// <summary>
        /// Builds a life shop with its text labels. The buy button sits two levels below the shop's
        /// root, under a panel and then a RectTransform.
        /// </summary>
        static BuyLifeUI LifeShop()
        {
            return Make<BuyLifeUI>(b =>
            {
                b.gameObject.AddComponent<PlaneTweener>();
                b.costText = Label<WelrinorText>(b.transform);
                b.lifeCount = Label<WelrinorText>(b.transform);
                b.timer = Label<WelrinorText>(b.transform);
                b.description = Label<WelrinorText>(b.transform);
                var panel = new GameObject("panel");
                panel.transform.SetParent(b.transform);
                b.buyButton = new GameObject("buy");
                b.buyButton.transform.SetParent(Make<RectTransform>(null, panel.transform));
            });
        }

        /// <summary>
        /// With 100 gems and 1 of 4 lives, the price shown is 40, and buying leaves 100 - 40 = 60
        /// gems with the lives full.
        /// </summary>
        [Fact]
        public void BuyingLivesWithEnoughGemsFillsThemAndTakesThePrice()
        {
            ItemManager items = Items();
            items.AddGems(100, ReasonLabel.Purchased);
            items.SpendLife(3);
            BuyLifeUI shop = LifeShop();
            Assert.Equal("40", shop.costText.Get());
            Assert.Equal("1/4", shop.lifeCount.Get());
            shop.BuyLife();
            Assert.Equal(60, ItemManager.Gems);
            Assert.True(items.IsLifeFull());
            Assert.Equal("Life full", shop.description.Get());
        }

        /// <summary>
        /// The player starts with no gems here, so buying must leave the 3 lives as they are and
        /// open the gem shop, tagged with the source "Life". The second half checks that
        /// BuyLifeButton opens the life-shop plane.
        /// </summary>
        [Fact]
        public void BuyingLivesWithTooFewGemsOpensTheGemShopAndChangesNothing()
        {
            ItemManager items = Items();
            PopupCanvas popups = Popups();
            items.SpendLife(1);
            LifeShop().BuyLife();
            Assert.Equal(3, items.GetLife());
            Assert.Equal("Life", ShopUI.Instance.ShopSource);
            Assert.True(ShopUI.Instance.content.gameObject.activeSelf);

            Host.Step();
            Make<BuyLifeButton>().FireClick();
            Assert.True(popups.lifeShop.gameObject.activeSelf);
        }

        /// <summary>
        /// The coin label appears first, and gems are credited only when the coins land, between 1
        /// s and 2.2 s. The flying object is gone by 2.7 s. Unity's overloaded == makes the
        /// destroyed object compare equal to null.
        /// </summary>
        [Fact]
        public void FlyingCoinsCreditTheGemsWhenTheyLand()
        {
            Items();
            var coins = Make<GlobalCoinsUI>(g =>
            {
                g.coinsUIPrefab = Prefab<CoinsUI>("Coins", c => c.valueText = Label<WelrinorText>(c.transform));
                g.defaultPosition = Make<RectTransform>(null, g.transform);
                g.finalPosition = Make<RectTransform>(null, g.transform);
                // The backup target is made inactive, so the coins fly to finalPosition.
                g.finalBackupPosition = Make<RectTransform>(null, g.transform, false);
                g.finalPosition.position = new Vector3(0, 9, 0);
            });
            coins.AddCoinsDefault(120);
            Host.Run(1f);
            CoinsUI flying = coins.GetComponentInChildren<CoinsUI>();
            Assert.Equal("+120", flying.valueText.Get());
            Assert.Equal(0, ItemManager.Gems);
            Host.Run(1.2f);
            Assert.Equal(120, ItemManager.Gems);
            Host.Run(0.5f);
            Assert.True(flying == null);
        }

        /// <summary>
        /// Spending a life schedules a local notification, which is checked through the log line
        /// with its delay in seconds. Once the toggle is clicked off, the setting survives a
        /// restart, and no notification is scheduled again.
        /// </summary>
        [Fact]
        public void TheLivesFullNotificationFollowsItsToggleAcrossARestart()
        {
            ItemManager items = Items();
            Make<LocalNotifications>();
            var toggle = Make<LifeNotificationToggleButton>(t => t.gameObject.AddComponent<Image>());
            items.SpendLife(1);
            Assert.Contains(logs, l => l.StartsWith("[Notifications] schedule local notification") && l.Contains(" in 959 s"));

            toggle.FireClick();
            Host.Restart();
            Assert.False(WelrinorSetting.Instance.userSetting.lifeNotificationOn);
            items = Items();
            Make<LocalNotifications>();
            // Cleared so that only messages logged after the restart are checked.
            logs.Clear();
            items.SpendLife(2);
            Assert.DoesNotContain(logs, l => l.StartsWith("[Notifications] schedule"));
        }

        /// <summary>
        /// After ResetTime the life bonus stays hidden until its cooldown passes. The fill shows
        /// progress: 500 s gives about half and 1001 s gives full, and the bonus is visible again
        /// at that point.
        /// </summary>
        [Fact]
        public void TheFreeLifeBonusWaitsForItsCooldownAndTheFillFollows()
        {
            TimelyEventsManager.Initilize();
            Assert.True(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));
            TimelyEventsManager.ResetTime(TimelyEventsManager.BonusEvents.Life);
            Assert.False(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));

            var fill = Make<BonusFillUI>(b => { b.bonusEvent = TimelyEventsManager.BonusEvents.Life; b.image = b.gameObject.AddComponent<Image>(); });
            UnbiasedTime.TestOffset = TimeSpan.FromSeconds(500);
            Host.Step();
            // Compared to two decimal places, because the fill comes from elapsed time.
            Assert.Equal(0.5f, fill.image.fillAmount, 2);
            UnbiasedTime.TestOffset = TimeSpan.FromSeconds(1001);
            Host.Step();
            Assert.True(TimelyEventsManager.CheckVisibility(TimelyEventsManager.BonusEvents.Life));
            Assert.Equal(1f, fill.image.fillAmount);
        }

        /// <summary>
        /// Builds a shop row of type T for a product id. preSaleCount gets its own RectTransform
        /// parent, because the tests check whether that parent is shown.
        /// </summary>
        static InAppItem ShopRow<T>(string product = null) where T : InAppItem
        {
            return Make<T>(i =>
            {
                i.productId = product;
                i.price = Make<TextMeshProUGUI>(null, i.transform);
                i.count = Make<TextMeshProUGUI>(null, i.transform);
                i.preSaleCount = Make<TextMeshProUGUI>(null, Make<RectTransform>(null, i.transform));
                i.icon = Make<Image>(null, i.transform);
                i.hangerDiscount = Make<SaleItem>(s => s.percentText = Label<WelrinorText>(s.transform), i.transform);
            });
        }

        /// <summary>
        /// On a weekday the row shows the plain price, gem count and discount badge, and the
        /// pre-sale count stays hidden. On Saturday the discount badge hides, and after 4 s the
        /// pre-sale count reads 250 while the main count reads 375. A remaining-time label shows
        /// hours:minutes:seconds.
        /// </summary>
        [Fact]
        public void ShopRowsShowPriceDiscountAndTheSaleCountUp()
        {
            Items();
            Weekend(saturday: false);
            BillingManager.Instance.Initialize();
            InAppItem row = ShopRow<InAppItem>("GemLarge");
            Assert.Equal("$9.99", row.price.text);
            Assert.Equal("520", row.count.text);
            Assert.Equal("4%", row.hangerDiscount.percentText.Get());
            Host.Run(2.5f);
            Assert.False(row.preSaleCount.transform.parent.gameObject.activeSelf);

            Weekend(saturday: true);
            row.SetBillingId("GemMedium");
            Assert.False(row.hangerDiscount.gameObject.activeSelf);
            Host.Run(4f);
            Assert.Equal("250", row.preSaleCount.text);
            Assert.Equal("375", row.count.text);
            var left = Label<SaleRemainingTimeText>();
            Host.Step();
            // 35 or 36 hours is accepted, because seconds pass between setting the clock and
            // reading the label.
            Assert.Matches("^3[56]:[0-5][0-9]:[0-5][0-9]$", left.Get());

            // After 8 dollars of purchases the level-up row picks a different product id,
            // "LevelUp2".
            LocalAnalytics.Instance.AddDollarsInAppPurchase(8);
            Assert.Equal("LevelUp2", ShopRow<LevelUpShop>().productId);
        }

        /// <summary>
        /// On Saturday a successful test purchase of the small gem pack must credit 75 gems, sale
        /// extra included.
        /// </summary>
        [Fact]
        public void ThePaidSaleGivesItsExtraGems()
        {
            Items();
            Weekend(saturday: true);
            BillingManager.Instance.Initialize();
            UM_InAppPurchaseManager.TestPurchaseSucceeds("GemSmall");
            BillingManager.Instance.Purchase("GemSmall", "Shop");
            Assert.Equal(75, ItemManager.Gems);
        }

        /// <summary>
        /// All four text fields share one Text. With no gems, Purchased must not call Result and
        /// must open the gem shop instead. With 2000 gems it reports true and leaves 2000 - 1500 =
        /// 500. BuyDiamondButton must also open the shop.
        /// </summary>
        [Fact]
        public void TheOldGemDialogSpendsOrSendsToTheShop()
        {
            Items();
            Popups();
            bool? bought = null;
            var dialog = Make<BuyDialogUsingGems>(d =>
            {
                d.gameObject.AddComponent<GEAnim>();
                d.banner = d.heading = d.description = d.cost = d.gameObject.AddComponent<Text>();
                d.Result = ok => bought = ok;
            });
            dialog.Show("b", "h", "d", 1500);
            Assert.Equal("1500", dialog.cost.text);
            dialog.Purchased();
            Assert.Null(bought);
            Assert.True(ShopUI.Instance.content.gameObject.activeSelf);
            ItemManager.Instance.AddGems(2000, ReasonLabel.Purchased);
            dialog.Purchased();
            Assert.True(bought);
            Assert.Equal(500, ItemManager.Gems);

            ShopUI.Instance.content.gameObject.SetActive(false);
            Make<BuyDiamondButton>().FireClick();
            Assert.True(ShopUI.Instance.content.gameObject.activeSelf);
        }

        /// <summary>
        /// On December 20 the Christmas object turns snow on and sun off. A no-ads marker made
        /// before the welcome pack is bought stays. One made after the purchase is destroyed,
        /// unless disableOnly is set, in which case it is only deactivated.
        /// </summary>
        [Fact]
        public void SeasonAndNoAdsObjectsShowAsTheCodeSays()
        {
            SetDate(12, 20);
            GameObject snow = new GameObject("snow"), sun = new GameObject("sun");
            Make<ChristmasTime>(c => { Set(c, "enableObject", new[] { snow }); Set(c, "disableObject", new[] { sun }); });
            Host.Step();
            Assert.True(snow.activeSelf && !sun.activeSelf);

            var ad = Make<NoAdsObjectOnly>();
            SeasonalPackManager.Instance.SetPackPurchased(SeasonalPackManager.PackType.WELCOME);
            var gone = Make<NoAdsObjectOnly>();
            var hidden = Make<NoAdsObjectOnly>(n => n.disableOnly = true);
            Host.Step();
            Assert.True(ad != null && gone == null);
            Assert.False(hidden.gameObject.activeSelf);
        }

        /// <summary>
        /// Clicking the test button shows the "Enable billing" dialog, and the button's label must
        /// show the item it picked, which must be one of the five listed ids.
        /// </summary>
        [Fact]
        public void BuyDialogTestBuysItsItemAndShowsTheNextPick()
        {
            WelrinorDialog hub = CoreTests.DialogHub();
            var test = Make<BuyDialogTest>(t => t.mytext = t.gameObject.AddComponent<Text>());
            test.FireClick();
            Host.Step();
            Assert.Equal("Enable billing", hub.GetComponentInChildren<WelrinorDialogUI>().mainText.Get());
            Assert.Equal(test.itemId, test.mytext.text);
            Assert.Contains(test.itemId, new[] { "GemSmall", "WelcomePack", "PremiumPack", "LevelUp1", "GemLarge" });
        }
    }
}
