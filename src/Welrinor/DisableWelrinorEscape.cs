using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Registered with WelrinorEscape while enabled; the back key does nothing while this is the newest one registered.
    /// </summary>
    public class DisableWelrinorEscape : MonoBehaviour, IEscape
    {
        #region === IEscape implementation ===========
        void IEscape.Escaped()
        {
            // There is no need to do anything in particular.
        }
        #endregion
        #region === MonoBehaviour lifecycle logic. =====
        void OnEnable()
        {
            // Registering on enable and removing on disable keeps the registry holding only active
            // objects.
            WelrinorEscape.Instance.Add(this);
        }
        void OnDisable()
        {
            // The check keeps teardown from touching or recreating the registry after it has
            // already gone, such as at scene unload or quit.
            if (WelrinorEscape.HasInstance) {
                WelrinorEscape.Instance.Remove(this);
            }
        }
        #endregion
    }
}
