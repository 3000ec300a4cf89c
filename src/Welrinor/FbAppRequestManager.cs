using System;
using System.Linq;

namespace Welrinor
{
    /// <summary>
    /// Facebook invites: sends them to every friend and remembers when that was last done.
    /// </summary>
    public class FbAppRequestManager : WelrinorSingleton<FbAppRequestManager>
    {
        private const string PP_KEY_LAST_INVITED = "FbAppRequestManager.LastInvited";

        /// <summary>
        /// True when at least that many hours have passed since the last invite, or there was none.
        /// </summary>
        public bool LastInvitedHoursGap(int hours)
        {
            DateTime last = WelrinorPlayerPrefs.GetDate(PP_KEY_LAST_INVITED, DateTime.MinValue);
            return UnbiasedTime.Instance.UtcNow().Subtract(last).TotalHours >= hours;
        }

        public void InviteAll()
        {
            if (!SPFacebook.Instance.IsLoggedIn || SPFacebook.Instance.friends == null)
            {
                WelrinorLog.Warn("FbAppRequestManager: no friends to invite, not logged in");
                return;
            }
            SPFacebook.Instance.SendAppRequest(Communicator.FbInviteDialog(), SPFacebook.Instance.friends.Keys.ToArray());
            WelrinorPlayerPrefs.SetDate(PP_KEY_LAST_INVITED, UnbiasedTime.Instance.UtcNow());
        }
    }
}
