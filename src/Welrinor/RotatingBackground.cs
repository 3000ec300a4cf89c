using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Turns its object round while enabled.
    /// </summary>
    public class RotatingBackground : MonoBehaviour
    {
        public float degreesPerSecond = 30f;

        private void Update()
        {
            transform.Rotate(0, 0, degreesPerSecond * Time.deltaTime);
        }
    }
}
