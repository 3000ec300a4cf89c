/*
 * Drives a level-map reward box whose animation depends on how far the player has unlocked levels
 * compared with the box's own level. Initialize looks up the box's achievement record, and
 * Refresh, called from there and on every enable, picks the locked, opening or unlocked state. The
 * opening path runs at most once per instance as a coroutine that takes over map scrolling, plays
 * the opening animation and then the unlocked one, and grants a random gem reward. Each animation
 * change also moves the box sprites between sorting layers.
 */
using Welrinor;
using System.Collections;
using UnityEngine;

public class MapAchievementBox : MonoBehaviour
{
    public const float OPENING_TIME = 2.5f;

    private WelrinorMapAchievement myAchievement;

    [SerializeField] private Animator animator;
    [SerializeField] private SpriteRenderer[] achieveBoxParts;
    /// <summary>
    /// Indexed in step with achieveBoxParts, so both order arrays need at least as many entries as
    /// there are parts.
    /// </summary>
    [SerializeField] private int[] openSortingOrder;
    [SerializeField] private int[] unlockedSortingOrder;

    /// <summary>
    /// Stops the opening sequence from starting again when the object is re-enabled.
    /// </summary>
    private bool hasOpened;

    public void Initialize(int level)
    {
        myAchievement = WelrinorMapAchievementManager.Instance.GetAchievement(level);
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (myAchievement == null)
        {
            return;
        }

        // Example with box Level 10: MaxLevelUnlocked 10 shows locked. MaxLevelUnlocked 11, with
        // level 11 newly unlocked and no reward received yet, opens the box. Any other case with
        // 11 or higher shows unlocked.
        if (UnlockManager.Instance.MaxLevelUnlocked <= myAchievement.Level)
        {
            PlayAnim(myAchievement.LockedAnim);
        }
        else if (!hasOpened && UnlockManager.Instance.MaxLevelUnlocked == myAchievement.Level + 1 && LevelSelectController.NewUnlockedLevel == myAchievement.Level + 1 && !LevelSelectController.NewLevelRewardRecieved)
        {
            hasOpened = true;
            StartCoroutine(OpenBox());
        }
        else
        {
            PlayAnim(myAchievement.UnlockedAnim);
        }
    }

    private void GiveReward()
    {
        int gems = WelrinorRandom.pickRandom<int>(myAchievement.RewardGems);
        GiftManager.Instance.AddGems(gems, ReasonLabel.AchievementBoxGift, this.transform.position);
        LevelSelectController.NewLevelRewardRecieved = true;
    }

    private void PlayAnim(string animName, bool loop = true)
    {
        if (this != null && animator != null)
        {
            animator.Play(animName);
        }

        // Every animation except the unlocked one lifts the parts onto the UI layer, using
        // openSortingOrder.
        UpdateSortingOrder(animName != myAchievement.UnlockedAnim);
    }

    private IEnumerator OpenBox()
    {
        yield return new WaitForSeconds(1);
        // Waits until scrolling is enabled and then switches it off for the rest of the sequence.
        // After that wait, about 3.5 seconds pass before scrolling comes back.
        yield return new WaitUntil(TouchScroller.IsEnabled);
        TouchScroller.Enabled = false;

        yield return new WaitForSeconds(1);
        PlayAnim(myAchievement.OpeningAnim, false);

        yield return new WaitForSeconds(1);
        PlayAnim(myAchievement.UnlockedAnim);

        yield return new WaitForSeconds(0.3f);
        GiveReward();
        yield return new WaitForSeconds(.2f);

        TouchScroller.Enabled = true;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        // Scrolling is restored here because a coroutine stopped mid-sequence can no longer switch
        // it back on itself.
        TouchScroller.Enabled = true;
    }

    private void UpdateSortingOrder(bool up)
    {
        for (int i = 0; i < achieveBoxParts.Length; i++)
        {
            achieveBoxParts[i].sortingLayerName = up ? "UI" : "Default";
            achieveBoxParts[i].sortingOrder = up ? openSortingOrder[i] : unlockedSortingOrder[i];
        }
    }

}
