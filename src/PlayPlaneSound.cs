/*
 * Plays the plane open sound shortly after this object is enabled and the close sound when it is
 * disabled. The flags ensure a close sound only follows an open.
 */
using UnityEngine;
using Welrinor;

public class PlayPlaneSound : MonoBehaviour
{
    private bool canPlayOpen;
    private bool canPlayClose;
    private int? tweenId;

    private void OnEnable()
    {
        this.canPlayOpen = true;
        // OnDisable cancels this 0.1 second delay, so a quick enable then disable plays neither
        // sound.
        this.tweenId = LeanTween.delayedCall(this.gameObject, 0.1f, this.PlayPlaneOpen).id;
    }

    private void PlayPlaneOpen()
    {
        if (BaseManager.HasInstance && this.canPlayOpen)
        {
            this.canPlayOpen = false;
            BaseManager.Instance.PlaneOpen();
            this.canPlayClose = true;
        }
    }

    private void OnDisable()
    {
        if (this.tweenId.HasValue)
        {
            LeanTween.cancel(this.tweenId.Value);
        }
        if (BaseManager.HasInstance && this.canPlayClose)
        {
            this.canPlayClose = false;
            BaseManager.Instance.PlaneClose();
        }
    }
}
