/*
 * Whenever this component is enabled it switches on every listed object and, through LeanTween,
 * switches each one off again after delay seconds. Disabling the component cancels those pending
 * calls.
 */
using UnityEngine;

public class DelayedDisable : MonoBehaviour
{
    public float delay;

    public GameObject[] toDisable;

    private void OnEnable()
    {
        if (toDisable != null)
        {
            foreach (GameObject target in toDisable)
            {
                if (target != null)
                {
                    target.SetActive(true);
                    Schedule(target);
                }
            }
        }
    }

    private void Schedule(GameObject obj)
    {
        LeanTween.delayedCall(obj, delay, () =>
        {
            obj.SetActive(false);
        }).setUseEstimatedTime(true);
    }

    private void OnDisable()
    {
        if (toDisable != null)
        {
            foreach (GameObject target in toDisable)
            {
                if (target != null)
                {
                    // LeanTween.cancel with an object stops every tween keyed to that object,
                    // including ones started elsewhere.
                    LeanTween.cancel(target);
                }
            }
        }
    }
}
