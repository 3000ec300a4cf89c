/*
 * Slides its object between its first-seen local position and a spot one screen height below or
 * above it. Show and Close both record that resting position, cancel any tween on the object, then
 * tween it with LeanTween at unscaled time.
 */
using System;
using UnityEngine;

/// <summary>
/// Slides its object in from off screen on Show and back out on Close, in real time so it also runs
/// while game time is stopped.
/// </summary>
public class TweenMe : MonoBehaviour
{
    public enum ShowEffect
    {
        FromBottom,
        FromUp
    }

    public ShowEffect showEffect = ShowEffect.FromBottom;
    public float time = 0.3f;

    private Vector3 shownPosition;
    private bool hasShownPosition;

    private Vector3 HiddenPosition()
    {
        // FromBottom hides below and FromUp above. On a 1920-pixel-high screen, FromBottom hides
        // at shownPosition minus 1920 in y.
        float distance = Screen.height * (showEffect == ShowEffect.FromBottom ? -1f : 1f);
        return shownPosition + new Vector3(0f, distance, 0f);
    }

    private void KeepShownPosition()
    {
        // This is recorded only once, so a later call made while the object is hidden never takes
        // the hidden spot as its resting place.
        if (!hasShownPosition)
        {
            hasShownPosition = true;
            shownPosition = transform.localPosition;
        }
    }

    public void Show()
    {
        Show(null);
    }

    public virtual void Show(Action onComplete)
    {
        KeepShownPosition();
        gameObject.SetActive(true);
        LeanTween.cancel(gameObject);
        transform.localPosition = HiddenPosition();
        LeanTween.moveLocal(gameObject, shownPosition, time).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    public void Close()
    {
        Close(null);
    }

    public virtual void Close(Action onComplete)
    {
        KeepShownPosition();
        LeanTween.cancel(gameObject);
        // An inactive object gets no tween, and the callback runs at once, so callers such as
        // CloseDisable still finish.
        if (!gameObject.activeInHierarchy)
        {
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }
        LeanTween.moveLocal(gameObject, HiddenPosition(), time).setEase(LeanTweenType.easeInBack).setIgnoreTimeScale(true).setOnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    public void CloseDisable()
    {
        Close(() => gameObject.SetActive(false));
    }
}
