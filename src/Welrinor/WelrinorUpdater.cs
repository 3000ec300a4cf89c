using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Base of the behaviours that refresh once a second while enabled, through WelrinorUpdateManager.
    /// </summary>
    public class WelrinorUpdater : MonoBehaviour, IUpdate
    {
        private const float UPDATE_TIME = 1f;
        private int? updaterId;

        protected void OnEnable()
        {
            updaterId = WelrinorUpdateManager.DeRegister(updaterId);
            updaterId = WelrinorUpdateManager.Register(this, UPDATE_TIME, true);
        }

        protected void OnDisable()
        {
            updaterId = WelrinorUpdateManager.DeRegister(updaterId);
        }

        void IUpdate.WelrinorUpdate()
        {
            WelrinorUpdate();
        }

        protected virtual void WelrinorUpdate()
        {
        }
    }
}
