/*
 * Applies the level chosen on this component to WelrinorLog once, at Start.
 */
using Welrinor;
using UnityEngine;

public class WelrinorLoggingLevel : MonoBehaviour
{
    public WelrinorLog.LoggingLevel level;

    void Start()
    {
        WelrinorLog.SetLoggingLevel(level);
    }
}
