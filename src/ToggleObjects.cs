/*
 * Keeps two groups of objects in step with this component's active state: enabling it activates
 * every toEnable object and deactivates every toDisable object, and disabling it does the reverse.
 * Null entries are skipped.
 */
using UnityEngine;

public class ToggleObjects : MonoBehaviour
{
    public GameObject[] toEnable;
    public GameObject[] toDisable;

    void OnEnable()
    {
        Set(true);
    }

    void OnDisable()
    {
        Set(false);
    }

    void Set(bool value)
    {
        if (toEnable != null)
        {            
            foreach (GameObject go in toEnable)
            {
                if (go != null)
                {
                    go.SetActive(value);
                }
            }
        }
        if (toDisable != null)
        {
            foreach (GameObject go in toDisable)
            {
                if (go != null)
                {
                    // On enable, objects with a TweenMe are deactivated only after their close
                    // tween finishes.
                    if (value && go.GetComponent<TweenMe>() != null)
                    {           
                        go.GetComponent<TweenMe>().Close(delegate()
                        {                            
                            // Skips objects destroyed before the close tween finished.
                            if (go != null)
                            {
                                go.SetActive(false);
                            }

                        });
                    }
                    else
                    {                        
                        go.SetActive(!value);
                    }
                }
            }
        }
    }
}
