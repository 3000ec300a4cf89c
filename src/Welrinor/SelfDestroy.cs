/*
 * Destroys or deactivates its game object after life seconds. The timer starts in Start and again
 * on each later enable, so an object that is deactivated and reenabled counts down afresh;
 * Initialize must run before those points to take effect.
 */
namespace Welrinor
{
    using System;
    using UnityEngine;

    public class SelfDestroy : MonoBehaviour
    {
        public float life;
        public KillType killType;
        private bool isStarted;

        /// <summary>
        /// By default the object is destroyed when its life ends.
        /// </summary>
        public void Initialize(float life, KillType killType = KillType.DESTROY)
        {
            this.life = life;
            this.killType = killType;
        }

        private void DeActivateMe()
        {
            gameObject.SetActive(false);
        }

        private void Kickoff()
        {
            if (this.killType == KillType.DESTROY)
            {
                Destroy(gameObject, this.life);
            }
            else if (this.killType == KillType.DEACTIVATE)
            {
                // The method is found by name, so renaming DeActivateMe silently breaks
                // deactivation.
                Invoke("DeActivateMe", this.life);
            }
        }

        private void OnEnable()
        {
            // The first OnEnable comes before Start, so this flag avoids scheduling twice.
            if (this.isStarted)
            {
                this.Kickoff();
            }
        }

        private void Start()
        {
            this.isStarted = true;
            this.Kickoff();
        }

        public enum KillType
        {
            DESTROY,
            DEACTIVATE
        }
    }
}
