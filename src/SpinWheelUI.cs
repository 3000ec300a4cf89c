/*
 * Runs the spin wheel popup. A prize is drawn before each spin and given to the wheel as its
 * target section, and the wheel's finish callback pays out the gift for the section it stopped on.
 * Check grants the daily free spin when its timed event is ready, then shows either the buy button
 * or an armed wheel depending on the spin count. Each bought spin costs more until the next free
 * spin resets the purchase counter, which is kept in ObscuredPrefs. The per-frame update shows the
 * countdown and locks the close button while the wheel turns.
 */
using System.Collections.Generic;
using UnityEngine;
using Welrinor;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using DG.Tweening;

public class SpinWheelUI : WelrinorUpdater
{
  #region Inspectors.
  public LuckyWheel wheel;
  public TweenMe buySpinButton;
  public UnicodeText spinNowText;
  public UnicodeText nextFreeSpinText;
  public UnicodeText buySpinPrice;
  public WelrinorButtonInteractable close;
  ProgressBar_Controller progressBar;
  #endregion Inspectors

  #region Constants.
  public const string MY_EVENT_KEY = "SpinWheelEvent";
  public const int MY_EVENT_HOURS = 24;
  #endregion Constants

  #region fields...
  /// <summary>
  /// Stays set from tap-down until the end of the finish callback; EnableSpin refuses to re-arm the
  /// wheel and the close button stays disabled while it is true.
  /// </summary>
  private bool isWheelSpinning = false;
  
  [SerializeField]
  private Transform spawnPoint;

  [SerializeField]
  private GameObject spinWheelNotification;

  /// <summary>
  /// Number of spins bought since the last free spin, used as an index into
  /// AppConfig.SPIN_WHEEL_COST and persisted under BUY_INDEX_KEY.
  /// </summary>
  private int buyIndex;
  public const string BUY_INDEX_KEY = "SpinWheelUI.buyIndex";

  private float configAdjustFactor = 1;
  #endregion

  #region Basement.

  void Awake()
  {
    if (nextFreeSpinText != null)
    {
      SetEnableSpinTimer(false);
    }
    
    configAdjustFactor = AppConfig.ConfigAdjustFactor;
    // progressBar is not fetched until after this call, which is why the buy-button callback in
    // Check looks it up itself when it is still null.
    Check();
    spinNowText.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_SPIN_NOW));

    progressBar = GetComponentInChildren<ProgressBar_Controller>();
  }
  #endregion
  
  public void EnableSpin()
  {
    if (ItemManager.Spins > 0 && !isWheelSpinning)
    {
      // The outcome is decided here, before the player spins; the wheel is only told which section
      // to land on.
      var giftType = GetExpectedPrize();
      wheel.Initialize(GetSection(giftType), OnTapDownOnWheel, OnWheelStarted, OnWheelFinished);
    }
  }

  private GiftManager.GiftType GetExpectedPrize()
  {
    return GiftManager.Instance.GetRandomGift(true).type;
  }

  private int GetMyQuantity(GiftManager.GiftType myGiftType)
  {
    switch (myGiftType)
    {
      case GiftManager.GiftType.GEMS:
        // The gem amount is a random pick from a config list, taken from the first-gift list while
        // GiftUI reports this as the first spin-wheel gift.
        return WelrinorRandom.pickRandom(GiftUI.IsFirstGift(ReasonLabel.SpinWheelGift) ?
          AppConfig.FirstGoldGift.GoldGiftSpinWheel : AppConfig.GoldGiftSpinWheel);

      case GiftManager.GiftType.LIFE:
        // Tops lives up to the cap but never below one: with a cap of 5 and 3 lives the gift is 2;
        // with full lives it is still 1.
        return Mathf.Max(1, ItemManager.CapOfLife - ItemManager.Lifes);
    }
    return 1;
  }

  public GiftManager.GiftType GetPrize(int section)
  {
    // This switch and GetSection below are inverse mappings over sections 0 to 7. Unknown values
    // are logged and fall back to GEMS or section 0.
    switch (section)
    {
      case 0: return GiftManager.GiftType.GEMS;
      case 1: return GiftManager.GiftType.JACKPOT;
      case 2: return GiftManager.GiftType.FIREBALL;
      case 3: return GiftManager.GiftType.BOMB;
      case 4: return GiftManager.GiftType.ARROW;
      case 5: return GiftManager.GiftType.SNAKE;
      case 6: return GiftManager.GiftType.LIFE;
      case 7: return GiftManager.GiftType.COLORFUL;
    }
    Welrinor.WelrinorLog.Error("SpinWheelUI.GetPrize : Invalid section: " + section);
    return GiftManager.GiftType.GEMS;
  }

  public int GetSection(GiftManager.GiftType gift)
  {
    switch (gift)
    {
      case GiftManager.GiftType.GEMS:     return 0;
      case GiftManager.GiftType.JACKPOT:  return 1;
      case GiftManager.GiftType.FIREBALL: return 2;
      case GiftManager.GiftType.BOMB:     return 3;
      case GiftManager.GiftType.ARROW:    return 4;
      case GiftManager.GiftType.SNAKE:    return 5;
      case GiftManager.GiftType.LIFE:     return 6;
      case GiftManager.GiftType.COLORFUL: return 7;
    }
    WelrinorLog.Error("SpinWheelUI.GetSection : Invalid GiftType: " + gift);
    return 0;
  }

  private void OnTapDownOnWheel()
  {
    isWheelSpinning = true;
    close.IsInteractable = false;
  }

  private void OnWheelStarted()
  {
    isWheelSpinning = true;
    spinNowText.Set(string.Empty);
    // The spin is charged when the wheel actually starts, not on tap-down.
    ItemManager.Instance.SpendSpin(1);
  }
  
  private GiftManager.GiftReward newGiftReward(GiftManager.GiftType giftType)
  {
    return new GiftManager.GiftReward(giftType, GetMyQuantity(giftType), ReasonLabel.SpinWheelGift);
  }

  private void OnWheelFinished(int section)
  {
    var reward = GetPrize(section);
    WelrinorLog.Warn("OnWheelFinished.Reward: " + reward);
    if (reward == GiftManager.GiftType.JACKPOT)
    {
      // A jackpot bundles a life top-up with gems and sometimes adds one unlocked boost. It is
      // paid through GiftUI as a list, not through the single-gift path at spawnPoint.
      var jackpot = new List<GiftManager.GiftReward>();
      jackpot.Add(newGiftReward(GiftManager.GiftType.LIFE));
      jackpot.Add(newGiftReward(GiftManager.GiftType.GEMS));
      if (WelrinorRandom.getRandomBool())
      {
        jackpot.Add(CheckUnlockedGift());
      }
      GiftUI.Instance.GiveGifts(jackpot);
    }
    else
    {
      var gift = newGiftReward(reward);
      GiftManager.Instance.GiveGift(gift, spawnPoint.position);
    }
    Check();
    spinNowText.Set(TextStrings.Get(Google2u.Localization.rowIds.ID_SPIN_NOW));
    isWheelSpinning = false;
  }

  private GiftManager.GiftReward CheckUnlockedGift()
  {
    var gifts = new List<GiftManager.GiftType>();
    if (UnlockManager.Instance.IsUnlocked(BoostType.Bomb))
    {
      gifts.Add(GiftManager.GiftType.BOMB);
    }
    if (UnlockManager.Instance.IsUnlocked(BoostType.Arrow))
    {
      gifts.Add(GiftManager.GiftType.ARROW);
    }
    if (UnlockManager.Instance.IsUnlocked(BoostType.Snake))
    {
      gifts.Add(GiftManager.GiftType.SNAKE);
    }
    if (UnlockManager.Instance.IsUnlocked(BoostType.Fireball))
    {
      gifts.Add(GiftManager.GiftType.FIREBALL);
    }
    if (UnlockManager.Instance.IsUnlocked(BoostType.Magic))
    {
      gifts.Add(GiftManager.GiftType.COLORFUL);
    }
    // Only boosts that UnlockManager reports as unlocked are candidates; one of them is picked at
    // random.
    return newGiftReward(WelrinorRandom.pickRandom(gifts));
  }

  private void Check()
  {
    // The counter is reloaded first so the price shown below reflects the persisted value,
    // including a reset written by SpinWheelButton.
    ReadBuyIndex();

    if (Welrinor.WelrinorEventManager.Instance.IsReady(MY_EVENT_KEY, true))
    {
      Welrinor.WelrinorEventManager.Instance.ResetRegisterEventHours(MY_EVENT_KEY, MY_EVENT_HOURS);
      AddFreeSpin();
    }

    if (ItemManager.Spins == 0)
    {
      buySpinPrice.Set(GetSpinPrice().ToString().FixRTL());
      buySpinButton.Show();
    }
    else
    {
      // The hide runs only after the close animation finishes; by then this object or the button
      // may already be destroyed, hence the Unity null checks.
      buySpinButton.Close(() =>
      {
        if (this != null && buySpinButton != null)
        {
          buySpinButton.gameObject.SetActive(false);

          if (progressBar == null)
          {
            progressBar = GetComponentInChildren<ProgressBar_Controller>();
          }
          progressBar.SetFillToZero();
        }
      });

      EnableSpin();
      SetEnableSpinTimer(false);
    }
  }

  public void BuySpinClicked()
  {
    int price = GetSpinPrice();
    // If the gems cannot be spent, nothing is bought and the gem shop popup opens instead.
    if (ItemManager.Instance.TrySpendGems(price, ReasonLabel.SpinWheelBuy))
    {
      AddPurchasedSpin();
      Check();

      if (progressBar == null)
      {
        progressBar = GetComponentInChildren<ProgressBar_Controller>();
      }
      progressBar.SetFillToZero();
    }
    else
    {
      PopupCanvas.Instance.Show(PopupCanvas.PopupType.DIAMOND_SHOP, "SpinWheel");
    }
  }

  #region Overriden from WelrinorUpdater
  protected override void WelrinorUpdate()
  {
    base.WelrinorUpdate();
    // Polling passes false here; Check then queries again with true and restarts the window for
    // MY_EVENT_HOURS.
    if (Welrinor.WelrinorEventManager.Instance.IsReady(MY_EVENT_KEY, false))
    {
      Check();
    }
    if (ItemManager.Spins > 0 || isWheelSpinning)
    {
      SetEnableSpinTimer(false);
    }
    else
    {
      SetEnableSpinTimer(true);
      // The countdown is shown only when no spins are left and the wheel is idle.
      nextFreeSpinText.Set(TextStrings.GetFmt(Google2u.Localization.rowIds.ID_WHEEL_FREE_SPIN, Welrinor.WelrinorEventManager.Instance.GetTimeRemaining(MY_EVENT_KEY).ToWelrinorString()));
    }

    close.IsInteractable = !isWheelSpinning;
  }
  #endregion

  private void AddFreeSpin()
  {
    buyIndex = 0;

    ItemManager.Instance.AddSpin(1, true);
    BuyIndexChanged();
  }
  private void AddPurchasedSpin()
  {
    buyIndex++;

    ItemManager.Instance.AddSpin(1, false);
    BuyIndexChanged();
  }

  private int GetSpinPrice()
  {
    // Past the end of the table the last price repeats, and the clamped index is written back to
    // buyIndex. With configAdjustFactor 1.5 and a cost of 25, the price is (int)37.5 = 37.
    if (buyIndex >= AppConfig.SPIN_WHEEL_COST.Length)
    {
      buyIndex = AppConfig.SPIN_WHEEL_COST.Length - 1;
    }

    return (int)(configAdjustFactor * AppConfig.SPIN_WHEEL_COST[buyIndex]);
  }
  private void BuyIndexChanged()
  {
    ObscuredPrefs.SetInt(BUY_INDEX_KEY, buyIndex);
  }
  private void ReadBuyIndex()
  {
    buyIndex = ObscuredPrefs.GetInt(BUY_INDEX_KEY, 0);
  }

  private void SetEnableSpinTimer(bool value)
  {
    // The timer text's parent and the notification badge are always shown and hidden together.
    nextFreeSpinText.transform.parent.gameObject.SetActive(value);
    spinWheelNotification.SetActive(value);
  }
}
