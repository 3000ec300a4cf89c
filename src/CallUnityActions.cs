/*
 * Invokes every non-null UnityEvent in eventList each time the object is enabled, so actions set
 * up in the scene run on activation.
 */
using UnityEngine;

public class CallUnityActions : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent[] eventList;

    void OnEnable()
    {
        if (this != null && eventList != null)
        {
            foreach (var item in eventList)
            {
                if (item != null)
                {
                    item.Invoke();
                }
            }
        }
    }
}
