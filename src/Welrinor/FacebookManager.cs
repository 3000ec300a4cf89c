/*
 * Listens for the Facebook plugin's sign-in result, raising OnLogin on success and logging a
 * warning on failure.
 */
using System;

namespace Welrinor
{
    /// <summary>
    /// The player's Facebook sign-in.
    /// </summary>
    public class FacebookManager : WelrinorSingleton<FacebookManager>
    {
        /// <summary>
        /// Raised when a Facebook login succeeds.
        /// </summary>
        public static Action OnLogin = delegate { };

        public bool IsLoggedIn
        {
            get { return SPFacebook.Instance.IsLoggedIn; }
        }

        private new void Awake()
        {
            base.Awake();
            // Only the surviving singleton subscribes; removing the handler first keeps it from
            // being attached twice.
            if (IsMe())
            {
                SPFacebook.OnAuthCompleteAction -= OnAuthComplete;
                SPFacebook.OnAuthCompleteAction += OnAuthComplete;
            }
        }

        private void OnDestroy()
        {
            SPFacebook.OnAuthCompleteAction -= OnAuthComplete;
        }

        private void OnAuthComplete(FB_Result result)
        {
            if (result != null && result.IsSucceeded)
            {
                // OnLogin starts as an empty delegate, so raising it without listeners does not
                // throw.
                OnLogin();
            }
            else
            {
                WelrinorLog.Warn("FacebookManager: login failed: " + (result != null ? result.Error : "no result"));
            }
        }
    }
}
