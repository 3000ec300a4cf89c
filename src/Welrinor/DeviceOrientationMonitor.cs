/*
 * Polls the screen size every frame and raises OrientationChanged only when the derived
 * orientation differs from the stored one, which Awake starts at NONE.
 */
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Device Orientation Monitor sends a message to the app when an orientation change has occurred.
    /// </summary>
    public class DeviceOrientationMonitor : WelrinorSingleton<DeviceOrientationMonitor>
    {
        public enum Orientation
        {
            NONE,
            LANDSCAPE,
            PORTRAIT,
            AnyOrientation
        };

        public Orientation orientation;

        public System.Action OrientationChanged = () => { };

        private new void Awake()
        {
            base.Awake();
            orientation = Orientation.NONE;
            OrientationChanged();
        }

        private void SetOrientation(Orientation currentOrientation)
        {
            if (orientation != currentOrientation)
            {
                orientation = currentOrientation;
                OrientationChanged();
            }
        }

        /// <summary>
        /// Equal width and height counts as PORTRAIT: 1920x1080 gives LANDSCAPE, 1080x1080 gives
        /// PORTRAIT. The first Update always moves away from NONE, so one change fires then.
        /// </summary>
        private void Update()
        {
            if (Screen.width > Screen.height)
                SetOrientation(Orientation.LANDSCAPE);
            else
                SetOrientation(Orientation.PORTRAIT);
        }
    } // class DeviceOrientationMonitor
}
