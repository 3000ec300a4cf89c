using System;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The player's choices. Loaded from PlayerPrefs on Awake; callers change the fields of userSetting
    /// directly, and they are saved when the app pauses or quits.
    /// </summary>
    public class WelrinorSetting : WelrinorSingleton<WelrinorSetting>
    {
        private const string PP_KEY = "WelrinorSetting.userSetting";

        /// <summary>
        /// Everything is on until the player turns it off.
        /// </summary>
        [Serializable]
        public class UserSetting
        {
            public bool soundOn = true;
            public bool musicOn = true;
            public bool animationOn = true;
            public bool notificationOn = true;
            public bool lifeNotificationOn = true;
            public bool spinNotificationOn = true;
            public bool recordingOn = true;
        }

        public UserSetting userSetting = new UserSetting();

        /// <summary>
        /// Whether a settings object exists to ask; when not, callers show the defaults.
        /// </summary>
        public static bool HasUserSetting
        {
            get { return HasInstance && Instance.userSetting != null; }
        }

        private new void Awake()
        {
            base.Awake();
            if (IsMe())
            {
                userSetting = WelrinorJsonConvert.DeserializeObject<UserSetting>(PlayerPrefs.GetString(PP_KEY, string.Empty)) ?? new UserSetting();
            }
        }

        protected override void Save()
        {
            PlayerPrefs.SetString(PP_KEY, WelrinorJsonConvert.SerializeObject(userSetting));
            PlayerPrefs.Save();
        }
    }
}
