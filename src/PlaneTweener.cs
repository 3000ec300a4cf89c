using System;
using UnityEngine;

/// <summary>
/// A popup plane: slides in on Show, and Close slides it out and disables it.
/// </summary>
public class PlaneTweener : TweenMe
{
    public override void Close(Action onComplete)
    {
        base.Close(() =>
        {
            gameObject.SetActive(false);
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// Stops any slide and leaves the plane active, ready for the next Show.
    /// </summary>
    public void CloseWithoutDisable()
    {
        LeanTween.cancel(gameObject);
        gameObject.SetActive(true);
    }
}
