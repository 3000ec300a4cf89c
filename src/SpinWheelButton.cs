/*
 * Map button that opens the spin wheel. It hides itself until level 15 is unlocked, unless
 * AppConfig.TEST is set, and grants the daily free spin whenever it is enabled. Its decoration
 * rotates only while spins are available. The SpinWheelUI prefab is loaded from Resources on the
 * first click and the same instance is reactivated on later clicks.
 */
using UnityEngine;

public class SpinWheelButton : CancelAutoPlayButton
{
  #region Inspectors...
  public GiftUI giftUI;
  public Transform parent;
  [SerializeField]
  Welrinor.RotatingBackground rotatingAnim = null;
  private SpinWheelUI spinWheelUI;
  private string resourceName = "SpinWheelUI";
  #endregion

  #region Basement...
  void OnEnable()
  {
    base.OnEnable();
    if (!AppConfig.TEST && UnlockManager.Instance.MaxLevelUnlocked < 15)
    {
      gameObject.SetActive(false);
      return;
    }
    CheckAddSpin();
    // Removing the handler before adding it keeps a single subscription if OnEnable runs again
    // without a matching OnDisable.
    ItemManager.SpinsChanged -= Check;
    ItemManager.SpinsChanged += Check;
    Check();
  }

  void OnDisable()
  {
    base.OnDisable();
    ItemManager.SpinsChanged -= Check;
  }

  private void CheckAddSpin()
  {
    if (Welrinor.WelrinorEventManager.Instance.IsReady(SpinWheelUI.MY_EVENT_KEY, true))
    {
      Welrinor.WelrinorEventManager.Instance.ResetRegisterEventHours(SpinWheelUI.MY_EVENT_KEY, SpinWheelUI.MY_EVENT_HOURS);
      // Resetting the stored purchase counter makes SpinWheelUI price the next bought spin from
      // the first cost entry.
      CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(SpinWheelUI.BUY_INDEX_KEY, 0);
      ItemManager.Instance.AddSpin(1, true);
    }
  }

  private void Check()
  {
    rotatingAnim.enabled = (ItemManager.Spins > 0);
    if (!rotatingAnim.enabled)
    {
      // Zeroing the angles leaves the idle decoration upright instead of frozen mid-turn.
      rotatingAnim.transform.localEulerAngles = Vector3.zero;
    }
  }
  #endregion

  protected override void OnClick()
  {
    base.OnClick();

    // ANALYTICS...
    Welrinor.WelrinorGoogleAnalytics.Instance.SendEventHit("Button", "MapButtonClicked", "MapSpinWheel");
    WelrinorFirebaseAnalytics.SendButtonHit("SpinWheel", "MapButton");

    // SPIN WHEEL UI...
    if (spinWheelUI == null)
    {
      GameObject newObject = Instantiate(Resources.Load(resourceName)) as GameObject;
      newObject.name = resourceName;
      newObject.transform.SetParent(parent, false);
      newObject.SetActive(false);
      spinWheelUI = newObject.GetComponent<SpinWheelUI>();
    }
    spinWheelUI.gameObject.SetActive(true);
  }
}
