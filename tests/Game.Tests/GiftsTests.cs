/*
 * Exercises the gift features: the timed free gift on the map button and its three-box window, the
 * daily spin wheel and its gem price, the spin-notification toggle, one-time social rewards and
 * the Facebook gift screens. Each test builds its objects with Make and fills serialized fields
 * with Set, advances game time through Host, then checks ItemManager balances, PlayGiftManager
 * timers, UI state or captured logs. Tests that touch gift state call Managers before building any
 * UI, so items, the play-gift manager and the unlock level are ready when the UI first reads them.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class GiftsTests : GameTest
    {
        /// <summary>
        /// Shared setup run at the start of most tests and again after Host.Restart: Items() first,
        /// then PlayGiftManager initializes, then the unlock level is set to 9, the level at which
        /// the gift timings below (270, 360, 450 seconds) are asserted.
        /// </summary>
        static void Managers()
        {
            Items();
            PlayGiftManager.Instance.Initialize();
            LevelPlayerPrefs.SetUnlock(9);
        }

        /// <summary>The map's gift button with its free-gift window of three boxes.</summary>
        static LocalGiftUI GiftButton()
        {
            // Serialized private fields are filled by name through Set, so these strings must
            // match the field names on LocalGiftUI, FreeGiftUI and GiftBox.
            var local = Make<LocalGiftUI>(l =>
            {
                // The timer label gets its own RectTransform parent because the second test checks
                // that parent, not the label, to see the timer hidden once the gift is available.
                Set(l, "timerText", Label<UnicodeManualText>(Make<RectTransform>(null, l.transform)));
                Set(l, "anim", l.gameObject.AddComponent<Animation>());
                // The window and the button hold references to each other (giftWindowUI and
                // localGiftUI), so a chosen box can reach back to the button through its window.
                Set(l, "giftWindowUI", Make<FreeGiftUI>(f =>
                {
                    Set(f, "localGiftUI", l);
                    Set(f, "tween", f.gameObject.AddComponent<PlaneTweener>());
                    Set(f, "closeButton", Make<Button>(null, f.transform));
                    // Exactly three boxes, each pointing back to the window; the first test checks
                    // this count and picks the middle box.
                    Set(f, "giftBoxes", Enumerable.Range(0, 3).Select(i => Make<GiftBox>(b =>
                    {
                        Set(b, "freeGiftUI", f);
                        Set(b, "animController", b.gameObject.AddComponent<Animator>());
                        Set(b, "rewardObj", new GameObject("reward"));
                        Set(b, "rewardImage", Make<Image>(null, b.transform));
                        Set(b, "rewardQuantityText", Make<TextMeshProUGUI>(null, b.transform));
                        Set(b, "button", Make<Button>(null, b.transform));
                    }, f.transform)).ToList());
                }, null, false));
            });
            return local;
        }

        [Fact]
        public void AFreeGiftBoxGivesItsRewardAndRevealsTheOthers()
        {
            Managers();
            LocalGiftUI local = GiftButton();
            // MarkReady makes the gift available at once instead of waiting out its timer; 1.1
            // seconds then pass before the button is clicked and 1 more before the boxes are read.
            PlayGiftManager.Instance.MarkReady();
            Host.Run(1.1f);
            local.ButtonClicked();
            Host.Run(1f);
            FreeGiftUI window = Get<FreeGiftUI>(local, "giftWindowUI");
            var boxes = window.GetComponentsInChildren<GiftBox>();
            Assert.Equal(3, boxes.Length);
            // Rewards[1] belongs to the middle box and is expected to be 20 gems, so the balance
            // read next must rise by exactly 20, e.g. 0 to 20.
            GiftManager.GiftReward chosen = local.Rewards[1];
            Assert.Equal((GiftManager.GiftType.GEMS, 20), (chosen.type, chosen.quantity));
            int gems = ItemManager.Gems;

            // Choosing a box neither pays out nor reveals the others yet: the first box still has
            // reveal false, and the payout comes from the AnimEvent_GiveSelectedReward animation
            // event, sent here by hand with SendMessage.
            boxes[1].OnCollectReward();
            Assert.True(boxes[0].GetComponent<Animator>().GetBool("reveal") == false);
            boxes[1].SendMessage("AnimEvent_GiveSelectedReward");
            Assert.Equal(gems + 20, ItemManager.Gems);
            // One step after the payout the unchosen boxes get reveal_without_flash and the chosen
            // box does not; 3.5 seconds later the window has closed itself.
            Host.Step();
            Assert.True(boxes[0].GetComponent<Animator>().GetBool("reveal_without_flash"));
            Assert.False(boxes[1].GetComponent<Animator>().GetBool("reveal_without_flash"));
            Host.Run(3.5f);
            Assert.False(window.gameObject.activeSelf);
        }

        [Fact]
        public void TheTimedGiftCountsDownAcrossARestartAndStartsAgainOnceGiven()
        {
            Managers();
            // A fresh start reports 270 seconds until the gift, compared to 0 decimal places.
            Assert.Equal(270, PlayGiftManager.Instance.GetRemainingSeconds(), 0);
            LocalGiftUI local = GiftButton();
            Host.Run(70f);
            // After 70 seconds the label reads as mm:ss, e.g. 270 - 70 = 200 seconds gives 03:20;
            // 03:19 is also accepted to absorb frame rounding.
            Assert.Matches("^03:(19|20)$", Get<UnicodeManualText>(local, "timerText").Get());

            // Restarting and running the same setup again yields 360 seconds instead of 270; after
            // giving a gift it becomes 450, so the expected waits are 90 apart.
            Host.Restart();
            Managers();
            Assert.Equal(360, PlayGiftManager.Instance.GetRemainingSeconds(), 0);
            local = GiftButton();
            // 361 seconds outlasts the 360-second wait, so the gift is available, the timer's
            // parent is hidden and three local gifts are offered.
            Host.Run(361f);
            Assert.True(PlayGiftManager.Instance.IsAvailable());
            Assert.False(Get<UnicodeManualText>(local, "timerText").transform.parent.gameObject.activeSelf);
            Assert.Equal(3, local.GetLocalGifts().Length);
            local.ButtonClicked();
            Host.Run(1f);
            // Giving box 0 consumes the gift and starts the next wait of 450 seconds.
            local.GiveSelectedGift(0, Vector3.zero);
            Assert.False(PlayGiftManager.Instance.IsAvailable());
            Assert.Equal(450, PlayGiftManager.Instance.GetRemainingSeconds(), 0);
        }

        /// <summary>
        /// Registers a factory for the SpinWheelUI prefab, then clicks a SpinWheelButton so the
        /// game's own code creates the wheel under parent; the wheel is found again under that
        /// parent, so the factory has to be in place before FireClick.
        /// </summary>
        static SpinWheelUI Wheel(Transform parent)
        {
            Host.Prefabs["SpinWheelUI"] = () => Make<SpinWheelUI>(w =>
            {
                w.wheel = Make<LuckyWheel>(null, w.transform);
                w.buySpinButton = Make<TweenMe>(null, w.transform);
                w.spinNowText = Label<UnicodeText>(w.transform);
                w.nextFreeSpinText = Label<UnicodeText>(Make<RectTransform>(null, w.transform));
                w.buySpinPrice = Label<UnicodeText>(w.transform);
                w.close = Make<WelrinorButtonInteractable>(null, w.transform);
                Set(w, "spawnPoint", w.transform);
                Set(w, "spinWheelNotification", new GameObject("notification"));
                Make<ProgressBar_Controller>(p => p.fill = p.gameObject.AddComponent<Image>(), w.transform);
            }).gameObject;
            // The button receives the map transform as the place to open the wheel and a
            // RotatingBackground child before it is clicked.
            var button = Make<SpinWheelButton>(b => { b.parent = parent; Set(b, "rotatingAnim", Make<RotatingBackground>(null, b.transform)); });
            button.FireClick();
            return parent.GetComponentInChildren<SpinWheelUI>();
        }

        [Fact]
        public void TheFirstSpinOfTheDayIsFreeAndLaterSpinsCostRisingGems()
        {
            Managers();
            LevelPlayerPrefs.SetUnlock(15);
            Popups();
            SpinWheelUI wheel = Wheel(new GameObject("map").transform);
            // A new day starts with one free spin.
            Assert.Equal(1, ItemManager.Spins);

            // The spin is started through the wheel's Button; 3.5 seconds cover the spin, after
            // which the spin is used up, the reward is logged for SpinWheelGift and the next
            // bought spin shows a price of 20.
            wheel.wheel.GetComponent<Button>().onClick.Invoke();
            Host.Run(3.5f);
            Assert.Equal(0, ItemManager.Spins);
            Assert.Contains(logs, l => l.StartsWith("Gift: ") && l.EndsWith(" for SpinWheelGift"));
            Assert.Equal("20", wheel.buySpinPrice.Get());

            // With the balance spent to 0, buying a spin opens the shop; after adding 100 gems the
            // purchase costs 20, leaving 80 gems and one spin.
            ItemManager.Instance.TrySpendGems(ItemManager.Gems, "test");
            wheel.BuySpinClicked();
            Assert.True(ShopUI.Instance.content.gameObject.activeSelf);
            ItemManager.Instance.AddGems(100, ReasonLabel.Purchased);
            wheel.BuySpinClicked();
            Assert.Equal((80, 1), (ItemManager.Gems, ItemManager.Spins));
            wheel.wheel.GetComponent<Button>().onClick.Invoke();
            Host.Run(3.5f);
            // The second bought spin of the day raises the price from 20 to 30.
            Assert.Equal("30", wheel.buySpinPrice.Get());

            // Object.Destroy takes effect at the end of the frame, so one step clears the old
            // wheel and button before a new pair is built.
            Object.Destroy(wheel.transform.parent.gameObject);
            Object.Destroy(Object.FindObjectOfType<SpinWheelButton>().gameObject);
            Host.Step();
            // Moving UnbiasedTime 25 hours ahead passes the daily boundary: the new wheel has one
            // free spin again and the price falls back to 20.
            UnbiasedTime.TestOffset += System.TimeSpan.FromHours(25);
            wheel = Wheel(new GameObject("map").transform);
            Assert.Equal(1, ItemManager.Spins);
            wheel.wheel.GetComponent<Button>().onClick.Invoke();
            Host.Run(3.5f);
            Assert.Equal("20", wheel.buySpinPrice.Get());
        }

        [Fact]
        public void AWheelFirstOpenedWithNoSpinShowsThePriceThatIsCharged()
        {
            Managers();
            LevelPlayerPrefs.SetUnlock(15);
            ItemManager.Instance.AddGems(1000, ReasonLabel.Purchased);
            // Resetting the spin-wheel event's registered hours leaves the wheel opening with zero
            // spins; the shown price must then be 30, the amount that is charged, not 20.
            WelrinorEventManager.Instance.ResetRegisterEventHours(SpinWheelUI.MY_EVENT_KEY, SpinWheelUI.MY_EVENT_HOURS);
            SpinWheelUI wheel = Wheel(new GameObject("map").transform);
            Assert.Equal(0, ItemManager.Spins);
            Assert.Equal("30", wheel.buySpinPrice.Get());
        }

        [Fact]
        public void TheSpinNotificationToggleTurnsItOffAndOn()
        {
            SoundPool();
            // One click turns the setting off and shows the off sprite; after half a second a
            // second click turns it back on.
            var toggle = Make<SpinWheelNotificationToggleButton>(t => { t.img = t.gameObject.AddComponent<Image>(); t.off = Resources.Load<Sprite>("off"); });
            toggle.FireClick();
            Assert.False(WelrinorSetting.Instance.userSetting.spinNotificationOn);
            Assert.Equal("off", toggle.img.sprite.name);
            Host.Run(0.5f);
            toggle.FireClick();
            Assert.True(WelrinorSetting.Instance.userSetting.spinNotificationOn);
        }

        [Fact]
        public void APendingSocialRewardIsCollectedOnce()
        {
            Managers();
            int changes = 0;
            // RewardStatusChanged is a static hook; counting its calls shows it fires exactly
            // twice in this sequence.
            SocialRewardsUI.RewardStatusChanged = () => changes++;
            var collect = Make<CollectReward>(c =>
            {
                c.gameObject.AddComponent<TweenMe>();
                c.icon = c.gameObject.AddComponent<Image>();
                c.quantity = Label<WelrinorText>(c.transform);
            }, null, false);
            // A GOLD reward of 25 shows "25" and ends up in ItemManager.Gems.
            collect.Show(new WelrinorSocialRewarder.Reward { type = RewardType.GOLD, quantity = 25 });
            Assert.Equal("25", collect.quantity.Get());
            // The first click collects, the 1.1-second wait lets it complete, and the second click
            // must add nothing, so the balance stays 25 and the object is hidden.
            collect.FireClick();
            Host.Run(1.1f);
            collect.FireClick();
            Assert.Equal(25, ItemManager.Gems);
            Assert.False(collect.IsRewardPending);
            Assert.False(collect.gameObject.activeSelf);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void TheOldFacebookGiftScreensShowWhatTheyHave()
        {
            SoundPool();
            Make<TextStrings>();
            // FbGiftsUI is registered as a prefab; the button's parent is its own transform, so
            // the opened screen is found among the button's children.
            Prefab<FbGiftsUI>("FbGiftsUI");
            var button = Make<FbGiftButton>(b => { b.gameObject.AddComponent<Animation>(); b.parent = b.transform; });
            Host.Step();
            // After one step the button's Animation component is disabled.
            Assert.False(button.GetComponent<Animation>().enabled);
            button.FireClick();
            Assert.True(button.GetComponentInChildren<FbGiftsUI>().gameObject.activeSelf);

            var item = Make<FbGiftItem>(i =>
            {
                i.playerName = Label<WelrinorText>(i.transform);
                // maxLength 5 shortens "Somebody" to "Someb".
                i.playerName.gameObject.AddComponent<TruncateName>().maxLength = 5;
                i.message = Label<WelrinorText>(i.transform);
                i.actionImage = Make<Image>(null, i.transform);
                i.bground = i.gameObject.AddComponent<Image>();
                i.acceptGold = Resources.Load<Sprite>("gold");
            });
            // A Send request for the gems object yields the message "Sent gems" and acceptGold as
            // the action image's override sprite.
            item.Initialize(new FB_AppRequest { FromName = "Somebody", ActionType = FB_RequestActionType.Send, Object = new FB_Object { Id = "<FB_OBJECT_ID_GEMS>" } });
            Assert.Equal("Someb", item.playerName.Get());
            Assert.Equal("Sent gems", item.message.Get());
            Assert.Same(item.acceptGold, item.actionImage.overrideSprite);
            // An empty request does not throw out of Initialize; the failure is reported by a log
            // line starting with "FbGiftItem. Initialize Exception Request".
            item.Initialize(new FB_AppRequest());
            Assert.Contains(logs, l => l.StartsWith("FbGiftItem. Initialize Exception Request"));
        }
    }
}
