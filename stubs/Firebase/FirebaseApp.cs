// Stand-in for Firebase (app and its dependency check): the stand-in services are all there, so the check answers
// Available; none of them reaches a server.
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available
    }

    public class FirebaseApp
    {
        /// <summary>A task already finished with Available. A plain ContinueWith on it runs on a thread-pool thread.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Debug.Log("[Firebase] dependency check asked: available");
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
