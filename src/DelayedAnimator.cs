/*
 * On each enable, disables the listed animators and re-enables them after delay seconds, switching
 * their objects off and on so they restart. Disabling cancels a pending delay and turns them off
 * again.
 */
using UnityEngine;

public class DelayedAnimator : MonoBehaviour
{
    public Animator[] animators;
    public float delay = 1;

    void OnEnable()
    {
        Deactivate();
        // Calling OnDisable here cancels any delayed call still queued from an earlier enable.
        OnDisable();

        LeanTween.delayedCall(gameObject, delay, Activate);
    }

    void OnDisable()
    {
        LeanTween.cancel(gameObject);
        Deactivate();
    }

    void Deactivate()
    {
        foreach (var item in animators)
        {
            if (item != null)
            {
                item.enabled = false;
            }
        }
    }

    void Activate()
    {
        foreach (var item in animators)
        {
            if (item != null)
            {
                item.enabled = true;
                item.gameObject.SetActive(false);
                item.gameObject.SetActive(true);
            }
        }
    }
}
