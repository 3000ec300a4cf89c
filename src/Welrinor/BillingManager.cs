/*
 * Connects the in-app store client, starts purchases and, when the store reports a finished one,
 * turns the product id into rewards. Purchase remembers where each product was bought from and
 * reports the start. The store's result arrives in OnPurchaseFinished, which drops failures with a
 * toast and pays each transaction id once. It gives the reward through GiveReward and adds the
 * product's dollar tier to the local paid total. Reward sizes come from AppConfig, raised by the
 * running gem sale.
 */
using System.Collections.Generic;
using UnityEngine;
using PurchaseAction = Welrinor.Constants.Firebase.Events.Purchase.PurchaseActionValues;

namespace Welrinor
{
    /// <summary>
    /// The game's side of in-app purchases: connects the store client, asks it to buy, and gives the
    /// product's reward once for each paid transaction.
    /// </summary>
    public class BillingManager : WelrinorSingleton<BillingManager>
    {
        /// <summary>
        /// What a product gives: gems, extra life slots (hearts), bomb and colour boosts, and hours of
        /// unlimited lives.
        /// </summary>
        public class Currency
        {
            /// <summary>
            /// Gems: GiveReward passes this to AddGems.
            /// </summary>
            public int Gold;
            public int Hearts;
            public int Bomb;
            public int Colorful;
            /// <summary>
            /// Hours of unlimited lives; GiveReward passes them multiplied by 60.
            /// </summary>
            public int InfiniteLifeHours;

            public static Currency FromGold(int gold)
            {
                return new Currency { Gold = gold };
            }

            public static Currency FromBoost(int hearts, int bomb, int colorful, int infiniteLifeHours)
            {
                return new Currency { Hearts = hearts, Bomb = bomb, Colorful = colorful, InfiniteLifeHours = infiniteLifeHours };
            }

            public static Currency Empty()
            {
                return new Currency();
            }
        }

        /// <summary>
        /// Each product's price tier, its price in whole dollars.
        /// </summary>
        private static readonly Dictionary<string, int> tiers = new Dictionary<string, int>
        {
            { "GemSmall", 1 }, { "GemMedium", 5 }, { "GemLarge", 10 }, { "GemExtraLarge", 20 }, { "GemExtraExtraLarge", 50 },
            { "WelcomePack", 3 }, { "PremiumPack", 10 }, { "IndependencePack", 5 }, { "ChristmasPack", 5 },
            { "LevelUp1", 1 }, { "LevelUp2", 2 }, { "LevelUp5", 5 }
        };

        /// <summary>
        /// Maps each product id to the source its last purchase was started from; a later purchase
        /// of the same product replaces it.
        /// </summary>
        private readonly Dictionary<string, string> sources = new Dictionary<string, string>();
        /// <summary>
        /// Transaction ids already paid during this run of the app.
        /// </summary>
        private readonly HashSet<string> rewarded = new HashSet<string>();
        /// <summary>
        /// Keeps OnPurchaseFinished attached to the store client only once, though both Initialize
        /// and Purchase subscribe.
        /// </summary>
        private bool subscribed;

        public static int GetTier(string sku)
        {
            int tier;
            // Null or unlisted ids give tier 0, which later adds nothing to the paid dollars.
            return sku != null && tiers.TryGetValue(sku, out tier) ? tier : 0;
        }

        /// <summary>
        /// Connects the store client; the shop loads its products once it is connected.
        /// </summary>
        public void Initialize()
        {
            Subscribe();
            UM_InAppPurchaseManager.Client.Connect();
        }

        private void Subscribe()
        {
            if (!subscribed)
            {
                subscribed = true;
                UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
            }
        }

        public Currency GetOrigRewardNumber(string sku)
        {
            return AppConfig.GetOrigRewardNumber(sku);
        }

        /// <summary>
        /// The reward with the running sale's extra gems.
        /// </summary>
        public Currency GetRewardNumber(string sku)
        {
            Currency reward = GetOrigRewardNumber(sku);
            // Integer percent: with 100 gems and a 20 percent sale, 100 + 100*20/100 = 120; with
            // 15 gems and 10 percent, the 1.5 extra gems round down to 1.
            reward.Gold += reward.Gold * SaleManager.Instance.GetIAPSale() / 100;
            return reward;
        }

        /// <summary>
        /// How many percent more gems per dollar the product gives than the smallest gem pack.
        /// </summary>
        public int GetDiscountPercentage(string sku)
        {
            int tier = GetTier(sku), smallTier = GetTier("GemSmall");
            // Unpriced products and products without gems show no discount.
            if (tier == 0 || GetBaseGems(sku) == 0)
            {
                return 0;
            }
            // For example, if GemSmall gave 100 gems at tier 1 and a tier 5 pack gave 600, the
            // result is 600*1*100/(100*5) - 100 = 20 percent.
            return GetBaseGems(sku) * smallTier * 100 / (GetBaseGems("GemSmall") * tier) - 100;
        }

        public int GetBaseGems(string sku)
        {
            return GetOrigRewardNumber(sku).Gold;
        }

        public void Purchase(string productId, string source)
        {
            // Subscribing here as well means the result is handled even if Initialize was not
            // called first.
            Subscribe();
            sources[productId] = source;
            WelrinorGoogleAnalytics.Client.SendEventHit("Purchase", PurchaseAction.START, productId);
            WelrinorFirebaseAnalytics.SendPurchaseHit(PurchaseAction.START, productId);
            UM_InAppPurchaseManager.Client.Purchase(productId);
        }

        private void OnPurchaseFinished(UM_PurchaseResult result)
        {
            if (!result.IsSucceeded)
            {
                // A failed or cancelled purchase is reported as CANCELLED and gives nothing.
                WelrinorLog.Warn("Purchase of " + result.ProductId + " failed: " + result.Error);
                WelrinorGoogleAnalytics.Client.SendEventHit("Purchase", PurchaseAction.CANCELLED, result.ProductId);
                WelrinorFirebaseAnalytics.SendPurchaseHit(PurchaseAction.CANCELLED, result.ProductId, null, result.Error);
                WelrinorToast.Instance.Show(TextStrings.Get(Google2u.Localization.rowIds.ID_PURCHASE_FAILED));
                return;
            }
            // The store may report one transaction more than once; it pays once.
            if (!rewarded.Add(result.TransactionId))
            {
                return;
            }
            string sku = result.ProductId;
            string source;
            // Source stays null when this product was not bought through Purchase during this run;
            // it is only logged.
            sources.TryGetValue(sku, out source);
            WelrinorLog.Info("Purchased " + sku + " from " + source);
            GiveReward(sku);
            // GetTier gives whole dollars; an unknown product adds 0, which
            // AddDollarsInAppPurchase ignores with a warning.
            LocalAnalytics.Instance.AddDollarsInAppPurchase(GetTier(sku));
            WelrinorGoogleAnalytics.Client.SendEventHit("Purchase", PurchaseAction.FINISHED, sku, GetTier(sku));
            WelrinorFirebaseAnalytics.SendPurchaseHit(PurchaseAction.FINISHED, sku, result.TransactionId);
        }

        private void GiveReward(string sku)
        {
            Currency reward = GetRewardNumber(sku);
            if (reward.Gold > 0)
            {
                ItemManager.Instance.AddGems(reward.Gold, ReasonLabel.Purchased);
            }
            if (reward.Hearts > 0)
            {
                ItemManager.Instance.IncrementCapOfLife(reward.Hearts, true);
            }
            if (reward.Bomb > 0)
            {
                BoostManager.Instance.AddBoost(BoostType.Bomb, reward.Bomb, false, ReasonLabel.Purchased);
            }
            if (reward.Colorful > 0)
            {
                BoostManager.Instance.AddBoost(BoostType.Magic, reward.Colorful, false, ReasonLabel.Purchased);
            }
            if (reward.InfiniteLifeHours > 0)
            {
                // The hours are passed multiplied by 60, so 2 hours give 120.
                ItemManager.Instance.SetInfinite(reward.InfiniteLifeHours * 60f);
            }
            SeasonalPackManager.PackType pack;
            // Products that map to a seasonal pack mark that pack bought; AdvManager stops ads
            // once the WELCOME pack is marked.
            if (SeasonalPackManager.TryGetPack(sku, out pack))
            {
                SeasonalPackManager.Instance.SetPackPurchased(pack);
            }
            if (sku.StartsWith("LevelUp"))
            {
                // Any id starting with LevelUp (LevelUp1, LevelUp2 and LevelUp5 in the tier table)
                // sets LevelSelectController's static UsingLevelUp flag.
                LevelSelectController.UsingLevelUp = true;
            }
        }
    }
}
