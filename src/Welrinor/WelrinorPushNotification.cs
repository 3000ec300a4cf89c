/*
 * Connects to Firebase Cloud Messaging once the dependency check succeeds, storing the
 * registration token and handing admin-gift payloads from incoming messages to the gift checker.
 * Initialize also resets a named event in the event manager to a 12-hour period, and RefreshPause
 * calls Initialize again whenever that event reports ready, which repeats the connection at that
 * interval.
 */
namespace Welrinor
{
    using Firebase;
    using Firebase.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using UnityEngine;

    public class WelrinorPushNotification : WelrinorSingleton<WelrinorPushNotification>
    {
        private const int INIT_MESSAGING_EVENT_HOURS = 12;
        private const string INIT_MESSAGING_EVENT_NAME = "WelrinorPushNotification.INIT_MESSAGING_EVENT";
        private const string ADMIN_GIFT_KEY = "AdminGift";

        public WelrinorPushNotification()
        {
        }

        public void Initialize()
        {
            // The dependency check is asynchronous; handlers are attached in its continuation only
            // when it reports Available, otherwise the status is logged as an error.
            FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(delegate (Task<DependencyStatus> task) {
                if (task.Result == DependencyStatus.Available)
                {
                    // Removing before adding keeps one subscription per handler when Initialize
                    // runs more than once.
                    FirebaseMessaging.MessageReceived -= OnMessageReceived;
                    FirebaseMessaging.TokenReceived -= OnTokenReceived;
                    FirebaseMessaging.MessageReceived += OnMessageReceived;
                    FirebaseMessaging.TokenReceived += OnTokenReceived;
                    WelrinorEventManager.Instance.ResetRegisterEventHours(INIT_MESSAGING_EVENT_NAME, INIT_MESSAGING_EVENT_HOURS);
                }
                else
                {
                    WelrinorLog.Error("Could not resolve all Firebase dependencies: " + task.Result, null);
                }
            });
        }

        protected override void RefreshPause()
        {
            base.RefreshPause();
            if (WelrinorEventManager.Instance.IsReady(INIT_MESSAGING_EVENT_NAME, true))
            {
                this.Initialize();
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            UnityEngine.Debug.LogWarning("Received a new message: "+WelrinorJsonConvert.Serialize(e, string.Empty));
            UnityEngine.Debug.LogWarning("Received a new message Sender: " + WelrinorJsonConvert.Serialize(sender, string.Empty));
            UnityEngine.Debug.LogWarning("Message: "+e.Message);
            if ((e != null) && (e.Message != null))
            {
                WelrinorLog.Warn("Received a new message: " + WelrinorJsonConvert.Serialize(e.Message, string.Empty), null);
                if (e.Message.Data != null)
                {
                    // Each data key equal to AdminGift, ignoring case, passes its value on; other
                    // keys are ignored.
                    foreach (KeyValuePair<string, string> pair in e.Message.Data)
                    {
                        if (string.Equals(pair.Key, ADMIN_GIFT_KEY, StringComparison.OrdinalIgnoreCase))
                        {
                            AdminGiftChecker.Instance.ReceivedPushAdminGift(pair.Value);
                        }
                    }
                }
            }
        }

        public string PushToken { get; private set; }

        private void OnTokenReceived(object sender, TokenReceivedEventArgs token)
        {
            WelrinorLog.Info("Received Registration Token: " + token.Token, null);
            // Holds the latest token; it stays null until the first TokenReceived event.
            PushToken = token.Token;
        }

        public void EnableNotifications(bool value)
        {
            WelrinorLog.Info("User have requested to enable notifications: " + value, null);
        }
    }
}
