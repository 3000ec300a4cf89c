/*
 * Freezes game time through TimeScalor while enabled and restarts it when disabled.
 */
using UnityEngine;
using Welrinor;

public class StopTime : MonoBehaviour
{
  void OnEnable()
  {
    TimeScalor.Instance.StopTime();
  }

  void OnDisable()
  {
    if (TimeScalor.HasInstance)
    {
      TimeScalor.Instance.StartTime();
    }
  }
}
