/*
 * Tests of the game's map popups, interstitial timing, play-time accounting, cross-promotion,
 * admin gifts, dynamic links and ad test devices, driven through Host frames and checked against
 * dialog texts, counters and the captured logs. Time rules are steered by moving
 * UnbiasedTime.TestOffset, and random popup draws are pinned with UnityEngine.Random.InitState(1)
 * just before the visit that draws. MapPopups stands for one map visit: it writes the level state
 * and then creates ShowAdPopup, and the test runs frames so that visit's popup opens. Picture
 * downloads go to a local PictureServer answering on its own thread, so those tests poll with
 * RunUntil rather than running a fixed number of frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AudienceNetwork;
using Firebase.DynamicLinks;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : GameTest
    {
        /// <summary>Pictures served on this machine: each path answers the header of a 64x32 PNG, and the paths asked are kept in order.</summary>
        sealed class PictureServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly List<string> asked = new List<string>();
            public readonly string url;

            public PictureServer()
            {
                // Binding to port 0 lets the system pick a free loopback port; the probe is
                // stopped at once so that HttpListener can take that same port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
                // HttpListener prefixes must end with a slash, which url already has, so request
                // paths come out as "/icon1.png" and the like.
                listener.Prefixes.Add(url);
                listener.Start();
                // A background thread does not keep the test process alive if Dispose is never
                // reached.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32, 8, 6, 0, 0, 0 };
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request comes; once Dispose closes the
                        // listener it throws, and the two catches below end the loop quietly.
                        HttpListenerContext context = listener.GetContext();
                        // Locked because the test thread reads this list while this thread adds to
                        // it.
                        lock (asked) asked.Add(context.Request.Url.AbsolutePath);
                        context.Response.OutputStream.Write(png, 0, png.Length);
                        // Closing the response sends it and ends it, so the game's download
                        // finishes instead of waiting for more bytes.
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }

            public void Dispose() { listener.Close(); }
        }

        /// <summary>Runs frames until done, for at most five seconds of real time, as downloads answer on their own thread.</summary>
        static void RunUntil(Func<bool> done)
        {
            // The five-second cap only stops the loop; the test does not fail here, and the
            // asserts that follow decide whether the wait was enough.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < 5)
            {
                Host.Step();
                // Each pass steps one frame and then sleeps 2 ms, leaving the server and download
                // threads time to answer between frames.
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Each call stands for one map visit: the newly unlocked level, the unlock and the current
        /// level are written first, and the popup is created last, with setup passed to Make.
        /// </summary>
        static ShowAdPopup MapPopups(int maxLevel, int currentLevel, int newLevel = 0, Action<ShowAdPopup> setup = null)
        {
            LevelSelectController.NewUnlockedLevel = newLevel;
            LevelPlayerPrefs.SetUnlock(maxLevel);
            GlobalData.SetCurrentLevel(currentLevel);
            return Make(setup);
        }

        [Fact]
        public void OnTheMapARatingLevelPromptsForARatingWhoseButtonOpensTheRatePage()
        {
            WelrinorDialog hub = CoreTests.DialogHub();
            MapPopups(20, 20);
            // A second of frames lets the popup open its dialog under the hub before the dialog is
            // searched for.
            Host.Run(1f);
            WelrinorDialogUI rate = hub.GetComponentInChildren<WelrinorDialogUI>();
            Assert.Equal("Rate us title", rate.titleText.Get());
            CoreTests.Tap(rate, "Rate");
            // The asserted log line is the only mark the rate button leaves, as no store page
            // opens here.
            Assert.Contains("[UniRate] OpenRatePage: asked; no store page opened", logs);
        }

        /// <summary>The game's clock set to noon of that day.</summary>
        static void SetDay(int year, int month, int day)
        {
            // The offset is the distance from now to noon of the given day; noon leaves twelve
            // hours either way, so the seconds the tests add later cannot roll the date over.
            UnbiasedTime.TestOffset = new DateTime(year, month, day, 12, 0, 0) - DateTime.Now;
        }

        [Fact]
        public void TheMapOffersTheWelcomePackAtItsLevelElsePurchasesOnceTheSessionIsTenSecondsOld()
        {
            WelrinorDialog hub = CoreTests.DialogHub();
            BillingManager.Instance.Initialize();
            SetDay(2025, 3, 12); // a Wednesday: no weekend sale, no season
            LocalAnalytics.Instance.GetAppSessionCount();
            // Level 12 with 12 also newly unlocked brings the welcome pack; closing it clears the
            // way for the visits below.
            MapPopups(12, 12, 12);
            Host.Run(1f);
            Assert.Equal("Welcome pack", hub.GetComponentInChildren<WelrinorPackDialogUI>().titleText.Get());
            hub.GetComponentInChildren<WelrinorPackDialogUI>().ClosePressed();
            Host.Run(1f);

            // Nine seconds on, the session is still under ten seconds old, so the next visit opens
            // neither a buy dialog nor a pack dialog, checked as the pair (0, 0).
            UnbiasedTime.TestOffset += TimeSpan.FromSeconds(9);
            MapPopups(12, 12);
            Host.Run(1f);
            Assert.Equal((0, 0), (hub.GetComponentsInChildren<WelrinorBuyDialogUI>().Length, hub.GetComponentsInChildren<WelrinorPackDialogUI>().Length));

            // Past ten seconds the purchase offer comes, drawn at random: seeded, it offers gems.
            UnbiasedTime.TestOffset += TimeSpan.FromSeconds(2);
            UnityEngine.Random.InitState(1);
            MapPopups(12, 12);
            Host.Run(1f);
            Assert.Empty(hub.GetComponentsInChildren<WelrinorPackDialogUI>());
            WelrinorBuyDialogUI offer = hub.GetComponentInChildren<WelrinorBuyDialogUI>();
            Assert.Equal(("Gold", "Get 250 gems"), (offer.titleText.Get(), offer.descriptionText.Get()));
        }

        [Fact]
        public void TheMapShowsTheLevelNineGiftTheLevelFifteenWheelACrossPromotionAndTheWeekendSale()
        {
            SetDay(2025, 3, 12); // a Wednesday: no weekend sale
            // The loaded sprites are what the gift and wheel dialogs show as icons, checked below
            // by sprite name.
            Make<SpriteLoader>(s =>
            {
                s.others = new SpriteLoader.OtherSprites { giftBox = Resources.Load<Sprite>("Map/giftBox") };
                s.mapIcon = new SpriteLoader.MapButtonIcons { spinWheel = Resources.Load<Sprite>("Map/spinWheel") };
            });
            WelrinorDialog hub = CoreTests.DialogHub();
            CrossPromoUI promo = PromoPopup();
            PlayGiftManager.Instance.Initialize();
            LocalAnalytics.Instance.AddDollarsInAppPurchase(20); // a payer: the sale and the cross-promotion at their highest odds
            var gift = Make<LocalGiftUI>(null, null, false);
            var wheel = Make<WelrinorButtonInteractable>();
            bool spun = false;
            // spun records a click on the wheel button, so the overlay tap further down can be
            // seen to reach it.
            wheel.AddOnClick(() => spun = true);
            // The dialog prefab holds the overlay that points at a map button.
            hub.dialogUIPrefab.overlayBtnCtrl = Make<OverlayButtonController>(o =>
            {
                Set(o, "darkBGOverlay", o.gameObject.AddComponent<Button>());
                Set(o, "overlayButton", Make<WelrinorButtonInteractable>(null, o.transform, false));
            }, hub.dialogUIPrefab.transform);
            // Each visit's popup gets the gift and wheel buttons put into its fields by name, as
            // the map scene would hold them.
            Action<ShowAdPopup> map = p => { Set(p, "localGiftButton", gift); Set(p, "spinWheelButton", wheel); };
            Func<WelrinorDialogUI> shown = () => hub.GetComponentsInChildren<WelrinorDialogUI>().Last();
            // The overlay button is read from whichever dialog is on screen at the time of the
            // call, not from the prefab.
            Func<WelrinorButtonInteractable> overlay = () => Get<WelrinorButtonInteractable>(shown().overlayBtnCtrl, "overlayButton");

            LevelSelectController.NewLevelRewardRecieved = false;
            MapPopups(9, 9, 9, map);
            Host.Run(1f);
            Assert.Equal(("Treasure", "Collect gift", "Map/giftBox"), (shown().titleText.Get(), shown().mainText.Get(), shown().icon.sprite?.name));
            // After the level 9 gift visit, the overlay pointing at the map button is active and a
            // play gift is available.
            Assert.Equal((true, true), (overlay().gameObject.activeSelf, PlayGiftManager.Instance.IsAvailable()));

            LevelSelectController.NewLevelRewardRecieved = false;
            MapPopups(15, 15, 15, map);
            Host.Run(1f);
            Assert.Equal(("Magic wheel", "Collect spinwheel", "Map/spinWheel"), (shown().titleText.Get(), shown().mainText.Get(), shown().icon.sprite?.name));
            // Tapping the overlay has to reach the wheel button's own click handler.
            overlay().FireClick();
            Assert.True(spun);

            // Past ten seconds of the session one random popup comes; each visit's draw is seeded.
            UnbiasedTime.TestOffset += TimeSpan.FromSeconds(11);
            // The game's config gets an app to promote, so the seeded draw at level 16 can bring
            // the cross-promotion.
            ConfigDownloader.Instance.config.toPromote.Add(new PromoApp { name = "Other Pop", description = "Pop more", package = "com.example.otherpop" });
            UnityEngine.Random.InitState(1);
            MapPopups(16, 16);
            Host.Run(1f);
            Assert.Equal(("Other Pop", "Pop more"), (promo.titleText.Get(), promo.descriptionText.Get()));

            // The next random popup waits a minute of the app's run: the sale comes on a Saturday after a new start.
            Host.Restart();
            Popups();
            SetDay(2025, 3, 15);
            LocalAnalytics.Instance.GetAppSessionCount();
            UnbiasedTime.TestOffset += TimeSpan.FromSeconds(11);
            UnityEngine.Random.InitState(1);
            MapPopups(16, 16);
            Host.Run(1f);
            // The Saturday draw opens the shop, and ShopSource tells that the map's sale popup
            // opened it.
            Assert.Equal((true, "MapAdPopup.Sale"), (Welrinor.ShopUI.Instance.content.gameObject.activeSelf, Welrinor.ShopUI.Instance.ShopSource));
        }

        [Fact]
        public void APendingGiftSetCutShortByAClosedSceneIsGivenOnTheNextMapVisit()
        {
            CoreTests.DialogHub();
            GiftUI.Instance.GiveGifts(new List<GiftManager.GiftReward>
            {
                new GiftManager.GiftReward(GiftManager.GiftType.GEMS, 10, ReasonLabel.SpinWheelGift),
                new GiftManager.GiftReward(GiftManager.GiftType.GEMS, 20, ReasonLabel.SpinWheelGift)
            });
            // One frame gives the first gift of 10 gems; destroying GiftUI then cuts the set
            // short, leaving 10 gems.
            Host.Step();
            UnityEngine.Object.Destroy(GiftUI.Instance.gameObject);
            Host.Step();
            Assert.Equal(10, ItemManager.Gems);

            MapPopups(1, 1);
            // The next map visit gives the 20 still pending, for 10 + 20 = 30, and leaves no gift
            // being awarded.
            Host.Run(2f);
            Assert.Equal(30, ItemManager.Gems);
            Assert.True(GiftUI.Instance.IsNotAwardingGift());
        }

        [Fact]
        public void AnInterstitialShowsOnlyPastTheStartDelayTheLevelThePlayTimeAndTheGapAndNeverForAPayer()
        {
            LocalAnalytics analytics = LocalAnalytics.Instance;
            LevelPlayerPrefs.SetUnlock(99);
            // Right at the start and again after 30.1 seconds of frames, no interstitial may show
            // yet.
            Assert.False(AdvLocationManager.Instance.ShowAd(AdLocation.QUEST_COMPLETE));
            Host.Run(30.1f);
            Assert.False(AdvLocationManager.Instance.ShowAd(AdLocation.QUEST_COMPLETE));

            UnbiasedTime.TestOffset = TimeSpan.FromMinutes(31);
            // With unlock 99 the map-force place stays off while quest-complete shows; after the
            // unlock rises to 100, map-force is let through.
            Assert.False(AdvLocationManager.Instance.ShowAd(AdLocation.MAP_FORCE));
            Assert.True(AdvLocationManager.Instance.ShowAd(AdLocation.QUEST_COMPLETE));
            Host.Step();
            Assert.Contains("[GoogleMobileAd] interstitial shown", logs);
            LevelPlayerPrefs.SetUnlock(100);
            // 17.9 seconds after the shown ad is too soon and 18.1 seconds is enough, so the
            // required gap lies between those two times.
            Host.Run(17.9f);
            Assert.False(AdvLocationManager.Instance.ShowAd(AdLocation.MAP_FORCE));
            Host.Run(0.2f);
            Assert.True(AdvLocationManager.Instance.ShowAd(AdLocation.MAP_FORCE));
            Host.Run(18.1f);
            Assert.False(AdvLocationManager.Instance.ShowAd(AdLocation.MENU_SCREEN));

            // One dollar of purchases makes a payer, and from then on the same place that showed
            // before is refused.
            analytics.AddDollarsInAppPurchase(1);
            Assert.False(AdvLocationManager.Instance.ShowAd(AdLocation.QUEST_COMPLETE));
        }

        [Fact]
        public void PlayTimeCountsOnlyTheForegroundAndAddsUpOverSessions()
        {
            LocalAnalytics analytics = LocalAnalytics.Instance;
            UnbiasedTime.TestOffset = TimeSpan.FromMinutes(10);
            // Ten minutes into the run the app goes to the background and comes back at minute 70,
            // then reads are taken at minute 75.
            Host.Pause(true);
            UnbiasedTime.TestOffset = TimeSpan.FromMinutes(70);
            Host.Pause(false);
            UnbiasedTime.TestOffset = TimeSpan.FromMinutes(75);
            // Session play time counts only the 5 minutes since coming back, 300 seconds, with one
            // second of slack for real time passing.
            Assert.InRange(analytics.GetSessionPlayTimeInSeconds(), 300f, 301f);
            // The total adds the 10 minutes before the pause and the 5 after, 15, while the hour
            // in the background is left out.
            Assert.InRange(analytics.GetTotalTimePlayed(), 15f, 15.1f);
            // The long pause counted as the end of a session, so the return starts a second one.
            Assert.Equal(2, analytics.GetAppSessionCount());
        }

        static CrossPromoUI PromoPopup()
        {
            return Make<CrossPromoUI>(c =>
            {
                // The popup's tweener, three labels and image are made as its children, so the
                // popup has all it fills in when shown.
                c.myTweener = Make<PlaneTweener>(null, c.transform);
                c.titleText = Label<UnicodeText>(c.transform);
                c.descriptionText = Label<UnicodeText>(c.transform);
                c.myPromoText = Label<UnicodeText>(c.transform);
                c.img = Make<Image>(null, c.transform);
            });
        }

        [Fact]
        public void ThePromoButtonShowsTheAppsIconAndItsPopupOpensTheStorePage()
        {
            SoundPool();
            Make<TextStrings>();
            LevelPlayerPrefs.SetUnlock(16);
            using (var server = new PictureServer())
            {
                // The game's own app is listed first; only the second app carries pictures from
                // the local server.
                ConfigDownloader.Instance.config.toPromote.Add(new PromoApp { name = Communicator.GAME_NAME, package = Communicator.PACKAGE });
                ConfigDownloader.Instance.config.toPromote.Add(new PromoApp
                {
                    name = "Other Pop",
                    description = "Pop more",
                    package = "com.example.otherpop",
                    iconUrls = new List<string> { server.url + "icon1.png", server.url + "icon2.png" },
                    interstitialUrls = new List<string> { server.url + "inter.png" }
                });
                CrossPromoUI promo = PromoPopup();
                var button = Make<AppPromoAdButton>(b => b.img = b.gameObject.AddComponent<Image>());
                Host.Step();
                // The button turns active once its icon has downloaded, and its width of 64
                // matches the header the server sends.
                RunUntil(() => button.gameObject.activeSelf);
                Assert.Equal(64, button.img.sprite.texture.width);

                button.FireClick();
                // Four requests are awaited: both icons and inter.png twice.
                RunUntil(() => promo.img.overrideSprite != null && server.asked.Count == 4);
                Assert.Equal(("Other Pop", "Pop more"), (promo.titleText.Get(), promo.descriptionText.Get()));
                // Sorted before comparing, since the downloads run on other threads and their
                // requests can arrive in any order.
                lock (server.asked) Assert.Equal(new[] { "/icon1.png", "/icon2.png", "/inter.png", "/inter.png" }, server.asked.OrderBy(p => p));

                promo.Click();
                // Tapping the popup opens the store page of the promoted package, with a referrer
                // added to the address.
                Assert.Contains(logs, l => l.StartsWith("[OpenURL] market://details?id=com.example.otherpop&referrer=utm_source"));
            }
        }

        [Fact]
        public void WithoutAnAppToPromoteThePromoButtonStaysHidden()
        {
            LevelPlayerPrefs.SetUnlock(16);
            // The only app listed is the game's own, so the button has nothing to promote and
            // stays hidden after half a second of frames.
            ConfigDownloader.Instance.config.toPromote.Add(new PromoApp { package = Communicator.PACKAGE });
            var button = Make<AppPromoAdButton>(b => b.img = b.gameObject.AddComponent<Image>());
            Host.Run(0.5f);
            Assert.False(button.gameObject.activeSelf);
        }

        [Fact]
        public void AnAdminGiftIsAwardedOnceWhicheverWayItComesAndABadOneIsRefused()
        {
            CoreTests.DialogHub();
            WelrinorPushNotification.Instance.Initialize();
            // Polls the event manager for up to 5000 ms on the test thread, without running
            // frames, and fails the test if that time runs out.
            Assert.True(SpinWait.SpinUntil(() => !WelrinorEventManager.Instance.IsReady("WelrinorPushNotification.INIT_MESSAGING_EVENT"), 5000));
            Action<string> push = gift => FirebaseMessaging.TestReceive(new Dictionary<string, string> { { "adminGift", gift } });

            ConfigDownloader.Instance.config.toAward.Add(new AdminGift { Id = "cfg-1", AwardCoins = 30 });
            Assert.True(AdminGiftChecker.Instance.AwardGiftIfAny());
            Assert.False(AdminGiftChecker.Instance.AwardGiftIfAny());
            push("{\"Id\":\"push-1\",\"AwardCoins\":50}");
            push("{\"Id\":\"push-1\",\"AwardCoins\":50}");
            push("{\"Id\":\"cfg-1\",\"AwardCoins\":30}");
            push("{\"AwardCoins\":30}");
            // 30 from the config gift plus 50 from push-1 makes 80: the repeated push-1, cfg-1
            // arriving again by push and the gift without an Id all add nothing.
            Assert.Equal(80, ItemManager.Gems);
            Assert.Contains("Invalid admin gift: {\"AwardCoins\":30}", logs);
        }

        [Fact]
        public void AReceivedDynamicLinkIsLogged()
        {
            WelrinorDynamicLink.Instance.Initialize();
            string link = "https://" + Communicator.WEBSITE_LINK + "/invite?from=friend";
            DynamicLinks.TestReceive(new Uri(link));
            // The whole link is expected in the log after the "Dynamic Link -->> " prefix.
            Assert.Contains("Dynamic Link -->> " + link, logs);
        }

        [Fact]
        public void TheAudienceNetworkGetsTheTestDevicesAndThisDevicesHashedId()
        {
            Make<FbAddTestDevices>();
            Host.Step();
            string[] added = logs.Where(l => l.StartsWith("[AudienceNetwork] test device added: ")).ToArray();
            // Three test devices are added, and this device's hashed id is the last of them.
            Assert.Equal(3, added.Length);
            // The MD5 of this device's android_id "standin-device-0001", in upper-case hex.
            Assert.Equal("[AudienceNetwork] test device added: 14AF4D402D8F02763C13B390C90A781A", added[2]);
        }
    }
}
