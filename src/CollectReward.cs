/*
 * Button holding one pending social reward. Show(reward) stores it, picks the gold or life icon,
 * shows the amount and activates itself. A click grants lives or gems, clears the reward and
 * closes, and SocialRewardsUI is notified both when showing and when collecting. Show() without an
 * argument redisplays a reward that is still pending.
 */
using Welrinor;
using UnityEngine;
using UnityEngine.UI;

public class CollectReward : WelrinorButtonInteractable
{
    public Image icon;
    public WelrinorText quantity;

    private WelrinorSocialRewarder.Reward reward;

    public bool IsRewardPending
    {
        get { return reward != null; }
    }

    public void Show()
    {
        if (IsRewardPending)
        {
            Show(reward);
        }
    }

    public void Show(WelrinorSocialRewarder.Reward reward)
    {
        this.reward = reward;

        // Any other reward type keeps whatever sprite the icon already had.
        if (reward.type == RewardType.GOLD)
        {
            icon.sprite = SpriteLoader.Instance.inAppItems.goldIcon;
        }
        else if (reward.type == RewardType.LIFE)
        {
            icon.sprite = SpriteLoader.Instance.itemSprites.life;
        }
        quantity.Set(reward.quantity.ToString());
        gameObject.SetActive(true);
        SocialRewardsUI.RewardStatusChanged();
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (reward != null)
        {
            if (reward.type == RewardType.LIFE)
            {
                ItemManager.Instance.AddLife(reward.quantity);
            }
            else if (reward.type == RewardType.GOLD)
            {
                GiftManager.Instance.AddGems(reward.quantity, ReasonLabel.SocialReward);
            }
        }
        // The reward is cleared even if it was already null, so a second click grants nothing.
        reward = null;

        gameObject.GetComponent<TweenMe>().CloseDisable();
        SocialRewardsUI.RewardStatusChanged();
    }

    void OnDestroy()
    {
        LeanTween.cancel(gameObject);
    }
}
