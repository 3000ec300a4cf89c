using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The ids that tell this player apart in analytics: the advertising id and the device id.
    /// The platform here has no advertising id service, so the advertising id never arrives and
    /// stays empty; the device id comes from the engine.
    /// </summary>
    public class WelrinorIdentifiers : WelrinorSingleton<WelrinorIdentifiers>
    {
        /// <summary>
        /// The advertising id; empty while none has been given, which is always the case here.
        /// </summary>
        public string WelrinorAdvertiserId { get; private set; } = string.Empty;

        public bool HasAdvId
        {
            get { return !string.IsNullOrEmpty(WelrinorAdvertiserId); }
        }

        public string DeviceId
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        private new void Awake()
        {
            base.Awake();
            if (IsMe())
            {
                WelrinorLog.Info("WelrinorIdentifiers: no advertising id service on this platform; the device id is used");
            }
        }

        /// <summary>
        /// The best id there is: the advertising id when there is one, else the device id.
        /// </summary>
        public string GetIdentifier()
        {
            return HasAdvId ? WelrinorAdvertiserId : DeviceId;
        }
    }
}
