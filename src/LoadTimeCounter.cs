/*
 * Real-time stopwatch: StartTime records a point and StopTime logs the seconds since it. Calling
 * StopTime before StartTime measures from startup.
 */
using UnityEngine;
using Welrinor;



public class LoadTimeCounter : WelrinorSingletonSafe<LoadTimeCounter>
{
    float start;

    public void StartTime()
    {
        Debug.LogWarning("--Start----");
        start = Time.realtimeSinceStartup;
    }

    public void StopTime()
    {
        float elapsed = Time.realtimeSinceStartup - start;
        Debug.LogWarning("Time taken = " + elapsed);
    }
}
