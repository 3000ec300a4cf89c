using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Welrinor;

/// <summary>
/// Gives a set of gifts one after another, and knows which reasons have given a gift before.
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
        StartCoroutine(Give(gifts));
    }

    private IEnumerator Give(List<GiftManager.GiftReward> gifts)
    {
        awarding = true;
        foreach (GiftManager.GiftReward gift in gifts)
        {
            WelrinorSingleton<GiftManager>.Instance.GiveGift(gift, transform.position);
            yield return new WaitForSeconds(GIFT_GAP);
        }
        awarding = false;
    }
}
