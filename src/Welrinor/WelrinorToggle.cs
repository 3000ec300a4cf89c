using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    /// <summary>
    /// An on/off switch over the Toggle on its object: a tap goes through SetToggle.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class WelrinorToggle : MonoBehaviour
    {
        private Toggle toggle;

        protected void OnEnable()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.RemoveListener(SetToggle);
            toggle.onValueChanged.AddListener(SetToggle);
        }

        public virtual void SetToggle(bool value)
        {
            toggle.isOn = value;
        }
    }
}
