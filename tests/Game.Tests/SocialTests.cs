/*
 * Tests the game's glue around platform services: the achievement and leaderboard buttons,
 * screenshot sharing, the storage permission flow, the player's own photo, the iOS recording
 * controls and Mogas content. The services used here record their actions as log lines, so most
 * assertions search logs. UM_GameServiceManager.TestSignIn switches to the signed-in state partway
 * through a test. Photos builds the PhotoUI that the sharing tests need.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class SocialTests : GameTest
    {
        [Fact]
        public void ServiceButtonsAskForSignInUntilSignedInThenOpenTheirScreens()
        {
            SoundPool();
            var achievements = Make<AchievementsButton>();
            var leaderboard = Make<LeaderboardButton>();
            // One button is clicked through its Button event and the other through FireClick, and
            // each must log its own not-signed-in message, hence a count of 2.
            achievements.GetComponent<Button>().onClick.Invoke();
            leaderboard.FireClick();
            Assert.Equal(2, logs.FindAll(l => l == "LoginManager: not signed in to the game services").Count);
            // The same score of 5000 fails to report before sign-in and succeeds after it.
            Assert.False(GameServiceManager.Instance.ReportRich(5000));

            UM_GameServiceManager.TestSignIn("player");
            achievements.GetComponent<Button>().onClick.Invoke();
            leaderboard.FireClick();
            Assert.Contains("[GameServices] achievements UI opened", logs);
            Assert.Contains("[GameServices] leaderboard UI LevelScore opened", logs);
            Assert.True(GameServiceManager.Instance.ReportRich(5000));
        }

        /// <summary>
        /// Builds a PhotoUI whose image sits in a RectTransform under the tweener, beside a black
        /// background and an item holder.
        /// </summary>
        static PhotoUI Photos()
        {
            SoundPool();
            Make<TextStrings>();
            return Make<PhotoUI>(p =>
            {
                p.myTweener = Make<TweenMe>(null, p.transform);
                p.myImageToShow = Make<Image>(null, Make<RectTransform>(null, p.myTweener.transform));
                p.blackBground = Make<Image>(null, p.transform);
                p.screenshotItems = new GameObject("items");
            });
        }

        [Fact]
        public void APhotoIsCapturedThenSharedWithoutItWhenStorageIsRefused()
        {
            PhotoUI photos = Photos();
            // One step lets PhotoUI start up before the share button is clicked.
            Host.Step();
            Make<ShareScreenshotButton>().FireClick();
            Host.Step();
            // After one more step the captured screenshot is the sprite on show.
            Assert.Equal("Screenshot", photos.myImageToShow.sprite.name);
            // After 1.2 seconds the permission prompt has been refused, and sharing must go ahead
            // with text only.
            Host.Run(1.2f);
            Assert.Contains(logs, l => l.StartsWith("[Popup] Permission required"));
            Assert.Contains(logs, l => l.StartsWith("Share [" + Communicator.GAME_NAME + "] Come and play") && l.EndsWith(" without photo"));
            // The share text is also copied to the clipboard.
            Assert.StartsWith("Come and play", UniPasteBoard.GetClipBoardString());
        }

        [Fact]
        public void ARefusedPromptStillSharesAndTheCachePromptIsNotAskedAgainAtOnce()
        {
            Photos();
            WelrinorPermissionRequester requester = WelrinorPermissionRequester.Instance;
            int shared = 0;
            // Each request runs its callback even though permission stays refused, so two requests
            // give two calls and sharing is not blocked.
            requester.RequestExtPermForPhoto(() => shared++);
            requester.RequestExtPermForPhoto(() => shared++);
            Assert.Equal(2, shared);
            Assert.False(requester.HasExtPermission());
            Assert.True(requester.CanPromptForExtPermission(true));

            // The false variant of CanPromptForExtPermission is allowed until
            // RequestExtPermForPerf asks once, and is refused right after.
            Assert.True(requester.CanPromptForExtPermission(false));
            requester.RequestExtPermForPerf();
            Assert.False(requester.CanPromptForExtPermission(false));
        }

        [Fact]
        public void MyPhotoShowsTheDefaultWhileThereIsNoPhoto()
        {
            Make<MogasLBCanvas>();
            var photo = Make<MyPhotoImage>(m =>
            {
                // Starts with a leftover sprite so the test shows that MyPhotoImage clears it when
                // there is no photo.
                m.gameObject.AddComponent<Image>().overrideSprite = Resources.Load<Sprite>("old");
                Set(m, "borderCtrl", Make<SetBorder>(null, m.transform));
            });
            Host.Step();
            Assert.Null(photo.GetComponent<Image>().overrideSprite);
            // -10 is the border the test expects SetBorder to hold while the default picture
            // shows.
            Assert.Equal(-10f, Get<SetBorder>(photo, "borderCtrl").border);
        }

        [Fact]
        public void RecordingControlsStayHiddenAndMogasContentFollowsTheClient()
        {
            SoundPool();
            Make<WelrinorIosRecorder>();
            var toggle = Make<IosRecordingToggle>();
            // In the test host the recording toggle, the recording image and the share gift icon
            // all stay hidden.
            Assert.False(toggle.gameObject.activeSelf);
            var image = Make<WelrinorIosRecordingImage>();
            Assert.False(image.GetComponent<Image>().enabled);
            var share = Make<IosRecorderShareButton>(b => { b.gameObject.AddComponent<Image>(); b.giftIcon = Make<Image>(null, b.transform); });
            Assert.False(share.giftIcon.gameObject.activeSelf);

            var mogas = Make<MogasEnableOnly>();
            Assert.True(mogas.gameObject.activeSelf);
            // Turning Mogas off shows only on the next enable, so the object is turned off and on
            // to make MogasEnableOnly check again and hide itself.
            Welrinor.Mogas.Mogas.Instance.ENABLED = false;
            mogas.gameObject.SetActive(false);
            mogas.gameObject.SetActive(true);
            Assert.False(mogas.gameObject.activeSelf);
        }
    }
}
