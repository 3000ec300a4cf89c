using UnityEngine;
using Welrinor;

/// <summary>
/// Pauses game time while this object is active and resumes it when the object is disabled.
/// </summary>
public class StopTime : MonoBehaviour
{
  void OnEnable()
  {
    WelrinorSingleton<TimeScalor>.Instance.StopTime();
  }

  void OnDisable()
  {
    // HasInstance avoids creating the singleton during teardown.
    if (WelrinorSingleton<TimeScalor>.HasInstance)
    {
      WelrinorSingleton<TimeScalor>.Instance.StartTime();
    }
  }
}
