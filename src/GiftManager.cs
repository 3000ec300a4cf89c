using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Welrinor;

/// <summary>
/// Gives the player gifts of gems, lives and boosts, and reports them.
/// </summary>
public class GiftManager : WelrinorSingleton<GiftManager>
{
    public enum GiftType
    {
        GEMS,
        LIFE,
        BOMB,
        COLORFUL,
        ARROW,
        FIREBALL,
        SNAKE,
        JACKPOT
    }

    public class GiftReward
    {
        public GiftType type;
        public int quantity;
        public ReasonLabel reason;

        public GiftReward()
        {
        }

        public GiftReward(GiftType type, int quantity, ReasonLabel reason)
        {
            this.type = type;
            this.quantity = quantity;
            this.reason = reason;
        }

        public bool IsSameValue(GiftReward other)
        {
            return other != null && type == other.type && quantity == other.quantity;
        }
    }

    /// <summary>
    /// The boost each boost gift gives.
    /// </summary>
    private static readonly Dictionary<GiftType, BoostType> giftBoosts = new Dictionary<GiftType, BoostType>
    {
        { GiftType.BOMB, BoostType.Bomb }, { GiftType.COLORFUL, BoostType.Magic }, { GiftType.ARROW, BoostType.Arrow },
        { GiftType.FIREBALL, BoostType.Fireball }, { GiftType.SNAKE, BoostType.Snake }
    };

    /// <summary>
    /// Gifts that GiftUI has still to give. Kept here, across scenes, so that a set cut short by a
    /// closed scene is given later.
    /// </summary>
    public readonly List<GiftReward> pendingGifts = new List<GiftReward>();

    /// <summary>
    /// A gift of one, of a kind picked at random: gems, lives, or a boost the player has unlocked; the jackpot
    /// too when asked.
    /// </summary>
    public GiftReward GetRandomGift(bool withJackpot = false)
    {
        var types = new List<GiftType> { GiftType.GEMS, GiftType.LIFE };
        foreach (KeyValuePair<GiftType, BoostType> pair in giftBoosts)
        {
            if (UnlockManager.Instance.IsUnlocked(pair.Value))
            {
                types.Add(pair.Key);
            }
        }
        if (withJackpot)
        {
            types.Add(GiftType.JACKPOT);
        }
        return new GiftReward(WelrinorRandom.pickRandom(types), 1, ReasonLabel.Unknown);
    }

    public Sprite GetGiftIcon(GiftType type)
    {
        SpriteLoader sprites = SpriteLoader.Instance;
        BoostType boost;
        if (giftBoosts.TryGetValue(type, out boost))
        {
            return sprites.GetBoostIconSprite(boost);
        }
        switch (type)
        {
            case GiftType.GEMS: return sprites.inAppItems.goldIcon;
            case GiftType.LIFE: return sprites.itemSprites.life;
        }
        return sprites.others.giftBox;
    }

    /// <summary>
    /// Gives the gift, and tells onAwarded; gems given from a place on screen fly from there. The jackpot is a set of gifts that
    /// GiftUI gives, not a gift of its own.
    /// </summary>
    public void GiveGift(GiftReward gift, Vector3? from = null, Action onAwarded = null)
    {
        WelrinorLog.Info("Gift: " + gift.quantity + " " + gift.type + " for " + gift.reason);
        ObscuredPrefs.SetInt(GiftUI.PP_KEY_GIVEN + gift.reason, 1);
        switch (gift.type)
        {
            case GiftType.GEMS:
                AddGems(gift.quantity, gift.reason, from);
                break;
            case GiftType.LIFE:
                AddLife(gift.quantity, gift.reason);
                break;
            case GiftType.JACKPOT:
                WelrinorLog.Error("The jackpot is not a single gift: " + gift.reason);
                break;
            default:
                BoostManager.Instance.AddBoost(giftBoosts[gift.type], gift.quantity, true, gift.reason);
                break;
        }
        if (onAwarded != null)
        {
            // Told in the next frame, once the caller has finished handing the gift over.
            LeanTween.delayedCall(gameObject, 0f, onAwarded).setIgnoreTimeScale(true);
        }
    }

    public void AddLife(int count, ReasonLabel reason)
    {
        WelrinorGoogleAnalytics.Client.SendEventHit("Lifes", "Added", reason.ToString(), count);
        ItemManager.Instance.AddLife(count, false, true);
    }

    /// <summary>
    /// Gems given from a place on screen fly from there to the counter and count when they land.
    /// </summary>
    public void AddGems(int count, ReasonLabel reason, Vector3? from = null)
    {
        if (from.HasValue && GlobalCoinsUI.HasInstance)
        {
            GlobalCoinsUI.Instance.AddCoins(from.Value, count);
        }
        else
        {
            ItemManager.Instance.AddGems(count, reason);
        }
    }
}
