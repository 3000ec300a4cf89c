/*
 * Continue offer shown when the player runs out of shots. On enable it prices the continue, starts
 * a 9 s countdown that ends the game on timeout, and may offer a rewarded video for extra bubbles.
 * continueCounter indexes the ContinueCost table: it starts higher on later levels and rises after
 * each paid or video continue, clamped to the table's last entry. Rewarded-video load and close
 * events re-check whether the video button shows. Both continue paths hide the menu and resume the
 * game.
 */
using Welrinor;
using UnityEngine;
using TMPro;
using Google2u;
using rowIds = Google2u.Localization.rowIds;

public class ContinueUI : MonoBehaviour
{
    public CountdownTimer timer;
    public GameSceneController gameSceneController;
    public TextMeshProUGUI costText;
    public TextEffects textEffects;
    int continueCounter = 0;
    public WelrinorText description;
    public WelrinorText videoBubbleText;
    int continuePrice;
    const int MAX_PURCHASE_AMOUNT = 30;
    int videoContinueCounter = 0;
    int videoBubbles;

    public const float CONTINUE_TIME = 9;
    [SerializeField] PlaneTweener myTweener;
    [SerializeField] GameObject rewardedAd;

    public bool checkVisibility = true;

    GameplayController controller
    {
        get
        {
            return GameplayController.Instance;
        }
    }

    /// <summary>
    /// Levels above 100, 300, 500, 700 and 900 each add one, so level 450 starts at 2 and level 950
    /// at 5. ContinueCost therefore needs at least six entries.
    /// </summary>
    public void LevelStarted()
    {
        continueCounter = 0;
        if (GlobalData.GetCurrentLevel() > 100)
        {
            continueCounter++;
        }
        if (GlobalData.GetCurrentLevel() > 300)
        {
            continueCounter++;
        }
        if (GlobalData.GetCurrentLevel() > 500)
        {
            continueCounter++;
        }
        if (GlobalData.GetCurrentLevel() > 700)
        {
            continueCounter++;
        }
        if (GlobalData.GetCurrentLevel() > 900)
        {
            continueCounter++;
        }
    }

    void OnEnable()
    {
        description.Set(TextStrings.GetFmt(rowIds.ID_CONTINUE_DESCRIPTION, (int)CONTINUE_TIME));
        // For example, a factor of 1.2 and ContinueCost entry 50 give 60, then capped at
        // MAX_CONTINUE_COST.
        continuePrice = Mathf.Min(AppConfig.MAX_CONTINUE_COST, (int)(AppConfig.ConfigAdjustFactor * AppConfig.ContinueCost[continueCounter]));
        costText.text = WelrinorStringLib.getNumberString(continuePrice);
        timer.StartTimer(CONTINUE_TIME, () =>
        {
            ClosePressed();
        });

        // Removing before adding prevents duplicate subscriptions when the menu is enabled again.
        GoogleMobileAd.OnRewardedVideoLoaded -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoLoaded += CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed += CheckVisibility;

        videoBubbles = WelrinorRandom.pickRandom(AppConfig.CONTINUE_REWARDED_VIDEO_BALLS);
        videoBubbleText.Set("+" + videoBubbles.ToString());

        CheckVisibility();
    }

    public void ClosePressed()
    {
        GetComponent<PlaneTweener>().Close(() =>
        {
            controller.GameOverAfterContinue();
        });

        GoogleMobileAd.OnRewardedVideoLoaded -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed -= CheckVisibility;
    }

    void OnDisable()
    {
        GoogleMobileAd.OnRewardedVideoLoaded -= CheckVisibility;
        GoogleMobileAd.OnRewardedVideoAdClosed -= CheckVisibility;
    }

    /// <summary>
    /// Runs on enable and on each ad event; every call replays myTweener.Show and then tweens the
    /// video button in if it is still allowed.
    /// </summary>
    void CheckVisibility()
    {
        rewardedAd.SetActive(CanShowRewardedVideo());
        myTweener.Show(() =>
        {
            if (CanShowRewardedVideo())
                rewardedAd.GetComponent<TweenMe>().Show();
        });
    }

    /// <summary>
    /// The video is offered only past level 16, to players whose recorded in-app spend is at most
    /// 30, when an ad is available, and before this component has granted any video continue.
    /// </summary>
    bool CanShowRewardedVideo()
    {
        return UnlockManager.Instance.MaxLevelUnlocked > 16
            && LocalAnalytics.Instance.GetDollarsInAppPurchase() <= MAX_PURCHASE_AMOUNT
            && AdvManager.Instance.HasRewardedVideo()
            && videoContinueCounter <= 0;
    }

    public void RewardedVideoPressed()
    {
        // The countdown is stopped so it cannot end the game while the ad plays.
        timer.Stop();
        AdvManager.Instance.ShowRewardedVideo(() =>
        {
            videoContinueCounter++;
            controller.AddMoreBall(videoBubbles);
            WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_BALLS, videoBubbles));
            continueCounter = Mathf.Clamp(continueCounter + 1, 0, AppConfig.ContinueCost.Length - 1);

            gameSceneController.ContinueMenu.gameObject.SetActive(false);
            controller.GameContinued();
        });
    }

    public void ContinuePressed()
    {
        if (ItemManager.Instance.TrySpendGems(continuePrice, ReasonLabel.ContinueBuy))
        {
            // A paid continue always adds 9 bubbles, regardless of the randomly picked
            // videoBubbles.
            controller.AddMoreBall(9);
            WelrinorToast.Instance.Show(TextStrings.GetFmt(rowIds.ID_ADDED_BALLS, 9));
            continueCounter = Mathf.Clamp(continueCounter + 1, 0, AppConfig.ContinueCost.Length - 1);

            gameSceneController.ContinueMenu.gameObject.SetActive(false);
            controller.GameContinued();
        }
        else
        {
            // The countdown stops so the game does not end while the shop is open.
            timer.Stop();
            PopupCanvas.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "Continue");
        }
    }
}
