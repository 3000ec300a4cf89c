/*
 * Keeps a text label showing the coin count from CoinManager. It refreshes on enable and on every
 * NumCoinsChanged event while enabled, animating to each new value over one second.
 */
using Welrinor;
using UnityEngine;

public class UpdateCoinsUI : MonoBehaviour
{
    public enum Type
    {
        NONE,
        GOLD,
        DIAMOND
    }

    public Type myType;

    public WelrinorText uiText;

    private BaseCoinManager coinManager;

    private int currentCoins;

    private const float SCORE_ANIM_TIME = 1f;

    private void Awake()
    {
        if (uiText == null)
        {
            uiText = gameObject.GetComponent<WelrinorText>();
        }
        if (uiText == null)
        {
            WelrinorLog.Error(gameObject.name + " : uiText is null in UpdateCoinsUI.");
        }
        coinManager = CoinManager.Instance;
        // Seeds the starting value of the first count animation.
        currentCoins = coinManager.GetCoins();
    }

    private void OnEnable()
    {
        HandleNumCoinsChanged();
        if (coinManager != null)
        {
            coinManager.NumCoinsChanged += HandleNumCoinsChanged;
        }
        else
        {
            WelrinorLog.Error("CoinManager is null in UpdateCoinsUI.");
        }
    }

    private void OnDisable()
    {
        if (coinManager != null)
        {
            coinManager.NumCoinsChanged -= HandleNumCoinsChanged;
        }
    }

    private void HandleNumCoinsChanged()
    {
        // The this check uses Unity's destroyed-object comparison, so an event reaching a
        // destroyed label does nothing.
        if (this != null && coinManager != null)
        {
            SetValue(coinManager.GetCoins());
        }
    }

    private void SetValue(int value)
    {
        if (uiText != null)
        {
            LeanTween.value(uiText.gameObject, delegate (float val)
            {
                uiText.Set(WelrinorStringLib.getNumberString((long)val, true));
            }, currentCoins, value, SCORE_ANIM_TIME).setEase(LeanTweenType.linear);
            // The stored count jumps to the target at once, so the next change animates from this
            // target. The label is also set to the target now, and the tween's updates then
            // overwrite it; for example, going from 100 to 250 counts up linearly over 1 s.
            currentCoins = value;
            uiText.Set(WelrinorStringLib.getNumberString(value, true));
        }
    }
}
