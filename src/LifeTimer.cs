using UnityEngine;
using Welrinor;
using Google2u;

/// <summary>
/// Updates the life display and refill timer every tick. With infinite life it shows the infinite
/// time left and switches the heart to the infinite icon, or writes ∞ when icons are missing.
/// Otherwise it shows the life count and either the "full" text or the refill countdown, crediting
/// lives from the shared life-timer event. isFull tracks the full state across updates.
/// </summary>
public class LifeTimer : WelrinorUpdater
{
    public WelrinorText lifeCountText;
    public UnicodeManualText lifeTimerText;
    public UnityEngine.UI.Image heartIcon;
    public UnityEngine.UI.Image infiniteImg;
    public UnityEngine.Sprite normalIcon;
    public UnityEngine.Sprite infiniteIcon;
    bool isFull;
    const string INFINITY = "∞";

    string EVENT_LIFE_TIMER { get { return ItemManager.EVENT_LIFE_TIMER; } }

    void AddLifesFromTimer()
    {
        // Whatever ready count the event manager reports is added as lives in one call. A count of
        // zero adds nothing.
        int count = WelrinorEventManager.Instance.GetReadyCount(EVENT_LIFE_TIMER);
        if (count > 0)
        {
            ItemManager.Instance.AddLife(count, true);
        }
    }

    protected override void WelrinorUpdate()
    {
        base.WelrinorUpdate();
        if (ItemManager.Instance.HasInfiniteLife)
        {
            lifeTimerText.SetPlain(ItemManager.Instance.GetInfiniteTimeRemaining().ToWelrinorString());
            if (heartIcon != null && infiniteIcon != null)
            {
                if (infiniteImg != null)
                {
                    // The infinite overlay appears only when both heart icon fields are set.
                    infiniteImg.gameObject.SetActive(true);
                }
                heartIcon.sprite = infiniteIcon;
                if (lifeCountText != null)
                {
                    lifeCountText.Set(string.Empty);
                }
            }
            else if (lifeCountText != null)
            {
                lifeCountText.Set(INFINITY);
            }
        }
        else
        {
            if (heartIcon != null && normalIcon != null)
            {
                heartIcon.sprite = normalIcon;
            }
            if (lifeCountText != null)
            {
                lifeCountText.Set(ItemManager.Instance.GetLife().ToString());
                if (infiniteImg != null)
                {
                    // The overlay is hidden only when lifeCountText exists too.
                    infiniteImg.gameObject.SetActive(false);
                }
            }
            if (ItemManager.Instance.IsLifeFull())
            {
                lifeTimerText.SetUnicode(TextStrings.Get(Google2u.Localization.rowIds.ID_FULL));
                isFull = true;
            }
            else
            {
                // On the first update after dropping below full, the timer event is reset once.
                // The countdown then starts from that moment rather than from time spent while
                // full.
                if (isFull)
                {
                    isFull = false;
                    WelrinorEventManager.Instance.ResetEvent(EVENT_LIFE_TIMER);
                }
                AddLifesFromTimer();
                lifeTimerText.SetPlain(WelrinorEventManager.Instance.GetTimeRemaining(EVENT_LIFE_TIMER).ToWelrinorString());
            }
        }
    }
}
