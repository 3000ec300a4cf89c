using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Welrinor;

/// <summary>
/// Gives a set of gifts one after another, and knows which reasons have given a gift before.
/// Gifts wait in GiftManager's queue until given, so those that a closed scene cut short are
/// given on the next AwardPendingGifts.
/// </summary>
public class GiftUI : WelrinorSingletonScene<GiftUI>
{
    internal const string PP_KEY_GIVEN = "GiftUI.Given.";
    private const float GIFT_GAP = 0.5f;

    private bool awarding;

    /// <summary>
    /// Whether no gift was given yet for that reason; first gifts are bigger.
    /// </summary>
    public static bool IsFirstGift(ReasonLabel reason)
    {
        return !ObscuredPrefs.HasKey(PP_KEY_GIVEN + reason);
    }

    public bool IsNotAwardingGift()
    {
        return !awarding;
    }

    public void GiveGifts(List<GiftManager.GiftReward> gifts)
    {
        GiftManager.Instance.pendingGifts.AddRange(gifts);
        AwardPendingGifts();
    }

    public void AwardPendingGifts()
    {
        if (!awarding && GiftManager.Instance.pendingGifts.Count > 0)
        {
            StartCoroutine(Give());
        }
    }

    private IEnumerator Give()
    {
        awarding = true;
        List<GiftManager.GiftReward> pending = GiftManager.Instance.pendingGifts;
        while (pending.Count > 0)
        {
            GiftManager.GiftReward gift = pending[0];
            pending.RemoveAt(0);
            GiftManager.Instance.GiveGift(gift, transform.position);
            yield return new WaitForSeconds(GIFT_GAP);
        }
        awarding = false;
    }
}
