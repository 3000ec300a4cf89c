/*
 * Map button for the timed local gift. It is hidden below level 9 outside test builds. While no
 * gift is ready, each update polls PlayGiftManager and either shows the countdown or marks the
 * gift ready, which starts the animation and hides the timer. Clicking a ready gift builds three
 * distinct-if-possible choices and opens giftWindowUI. Otherwise a dialog shows the time left.
 * GiveSelectedGift awards the chosen reward and restarts the cycle.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.Events;
using System;
using UnityEngine.UI;

public class LocalGiftUI : WelrinorUpdater
{
    [SerializeField]
    UnicodeManualText timerText;
    [SerializeField]
    UnityEngine.UI.Image icon;
    [SerializeField]
    Animation anim;
    [SerializeField]
    FreeGiftUI giftWindowUI;

    bool isGiftReady;
    GiftManager.GiftReward[] rewards;

    public GiftManager.GiftReward[] Rewards { 
        get {
            return rewards;
        }
    }

    private void Start()
    {
        // ResetGift still runs after deactivation, so the UI is in its waiting state if the object
        // is later re-enabled.
        if (!AppConfig.TEST && UnlockManager.Instance.MaxLevelUnlocked < 9)
        {
            gameObject.SetActive(false);
        }
        ResetGift();
    }

    protected override void WelrinorUpdate()
    {
        // Once ready, polling stops until GiveGift clears the flag.
        if (!isGiftReady)
        {
            if (PlayGiftManager.Instance.IsAvailable())
            {
                MarkGiftAsReady();
            }
            else
            {
                timerText.SetPlain(PlayGiftManager.Instance.GetRemainingTimeString());
            }
        }
    }

    void ResetGift()
    {
        anim.enabled = false;
        anim.transform.localScale = Vector3.one;
        timerText.transform.parent.gameObject.SetActive(true);
    }

    void MarkGiftAsReady()
    {
        isGiftReady = true;
        anim.enabled = true;
        timerText.transform.parent.gameObject.SetActive(false);
    }

    void AwardGift()
    {
        rewards = GetLocalGifts();
        giftWindowUI.Show();
    }

    public void ButtonClicked()
    {
        Welrinor.WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "MapButtonClicked", "MapLocalGift", -1);
        WelrinorFirebaseAnalytics.SendButtonHit("LocalGift", "MapButton");
        if (isGiftReady)
        {
            AwardGift();
        }
        else
        {
            WelrinorDialog.Instance.Show(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_NEXT_GIFT_IN, PlayGiftManager.Instance.GetRemainingTimeString()),
                TextStrings.Get(Google2u.Localization.rowIds.ID_TREASURE), null, true, SpriteLoader.Instance.others.giftBox, TweenMe.ShowEffect.FromBottom);
        }
    }

    public void GiveSelectedGift(int selected, Vector3 position, Action onAwarded = null)
    {
        // rewards is filled only by AwardGift, so it must have run, and selected must be between 0
        // and n-1.
        var gift = rewards[selected];
        GiveGift(gift, position, onAwarded);
    }

    void GiveRandomGift(Vector3? initialPos = null)
    {
        var gift = NewLocalGift();
        GiveGift(gift, initialPos);
    }

    void GiveGift(GiftManager.GiftReward gift, Vector3? initialPos = null, Action onAwarded = null)
    {
        // State, UI and the shared gift timer are reset before the reward is handed to
        // GiftManager, so the next update resumes the countdown.
        isGiftReady = false;
        ResetGift();
        PlayGiftManager.Instance.Reset();
        GiftManager.Instance.GiveGift(gift, initialPos, onAwarded);
    }

    public GiftManager.GiftReward[] GetLocalGifts(int n = 3)
    {
        var gifts = new GiftManager.GiftReward[n];
        for (int i = 0; i < gifts.Length; i++)
        {
            int attempts = 0;
            bool isDuplicate;
            // Each slot redraws up to 5 times to avoid matching an earlier slot. After the fifth
            // try a duplicate is kept, as happens when fewer than three distinct gifts exist.
            do
            {
                gifts[i] = NewLocalGift();
                isDuplicate = false;
                for (int j = 0; j < i && !isDuplicate; j++)
                {
                    isDuplicate = gifts[i].IsSameValue(gifts[j]);
                }
                attempts++;
            }
            while (isDuplicate && attempts < 5);
        }
        // The order shown to the player is shuffled after all draws.
        gifts.Shuffle();
        return gifts;
    }

    private GiftManager.GiftReward NewLocalGift()
    {
        var result = GiftManager.Instance.GetRandomGift();
        // The quantity from GetMyQuantity replaces any quantity GiftManager set.
        result.quantity = GetMyQuantity(result.type);
        result.reason = ReasonLabel.LocalGift;
        return result;
    }

    private int GetMyQuantity(GiftManager.GiftType myGiftType)
    {
        switch (myGiftType)
        {
            case GiftManager.GiftType.GEMS:
                // Gems draw a random amount from the first-gift table until the first local gift
                // has been given, and from the regular table afterwards. Every other type gets 1.
                return WelrinorRandom.pickRandom(GiftUI.IsFirstGift(ReasonLabel.LocalGift) ? AppConfig.FirstGoldGift.GoldGiftLocal : AppConfig.GoldGiftLocal);
        }
        return 1;
    }
}
