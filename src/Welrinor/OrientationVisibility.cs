/*
 * Shows its game object only when the orientation monitor reports the chosen orientation or
 * AnyOrientation, and hides it otherwise.
 */
namespace Welrinor
{
    using UnityEngine;

    public class OrientationVisibility : MonoBehaviour
    {
        public DeviceOrientationMonitor.Orientation visibleOrientation;

        private void Refresh()
        {
            bool visible = false;
            if (DeviceOrientationMonitor.Instance.orientation == DeviceOrientationMonitor.Orientation.AnyOrientation)
            {
                visible = true;
            }
            else if (DeviceOrientationMonitor.Instance.orientation == this.visibleOrientation)
            {
                visible = true;
            }
            gameObject.SetActive(visible);
        }

        private void Start()
        {
            // Removing before adding keeps a single subscription even though Awake and Start both
            // register.
            DeviceOrientationMonitor.Instance.OrientationChanged -= this.Refresh;
            DeviceOrientationMonitor.Instance.OrientationChanged += this.Refresh;
            this.Refresh();
        }

        private void Awake()
        {
            // The handler stays subscribed while the object is inactive, since only OnDestroy
            // removes it, so a hidden object can reappear when the orientation changes.
            DeviceOrientationMonitor.Instance.OrientationChanged -= this.Refresh;
            DeviceOrientationMonitor.Instance.OrientationChanged += this.Refresh;
        }

        private void OnDestroy()
        {
            if (DeviceOrientationMonitor.HasInstance)
            {
                DeviceOrientationMonitor.Instance.OrientationChanged -= this.Refresh;
            }
        }
    }
}
