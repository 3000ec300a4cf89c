using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Whether the device has a network, as the engine reports it at the moment of asking.
    /// </summary>
    public class WelrinorReachability : WelrinorSingleton<WelrinorReachability>
    {
        public bool IsReachable
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public bool IsOffline
        {
            get { return !IsReachable; }
        }
    }
}
