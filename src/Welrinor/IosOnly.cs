/*
 * Logs and destroys its own GameObject as soon as it wakes while the application is playing.
 */
using UnityEngine;

namespace Welrinor
{
    public class IosOnly : MonoBehaviour
    {
        private void Awake()
        {
            if (Application.isPlaying && gameObject != null)
            {
                WelrinorLog.Dbg("Destroying: " + gameObject.name);
                Destroy(gameObject);
            }
        }
    }
}
