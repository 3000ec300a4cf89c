using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// WELRINOR version of DisableEscape. But this destroys from a central place so that its not using Unity's OnDestroy to manage lifecycle.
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
