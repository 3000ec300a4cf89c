// Stand-in for Firebase (app and its dependency check): the services are not available here, so the check answers
// Unavailable and the caller's own fallback runs.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        Unavailable
    }

    public class FirebaseApp
    {
        /// <summary>A task already finished with Unavailable. A plain ContinueWith on it runs on a thread-pool thread.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("[Firebase] dependency check asked: unavailable");
            return Task.FromResult(DependencyStatus.Unavailable);
        }
    }
}
