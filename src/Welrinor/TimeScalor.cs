using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Stops game time while anything asks it to; time runs again once every StopTime has its StartTime.
    /// </summary>
    public class TimeScalor : WelrinorSingleton<TimeScalor>
    {
        private int stops;
        private float prevScale = 1f;

        public void StopTime()
        {
            if (stops == 0)
            {
                prevScale = Time.timeScale;
                Time.timeScale = 0f;
            }
            stops++;
        }

        public void StartTime()
        {
            if (stops == 0)
            {
                return;
            }
            stops--;
            if (stops == 0)
            {
                Time.timeScale = prevScale;
            }
        }
    }
}
