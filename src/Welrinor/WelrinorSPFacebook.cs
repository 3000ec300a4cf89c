using System;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// The player's Facebook friends' photos. Facebook can't be reached while nobody is logged in, so a photo
    /// asked for arrives as none.
    /// </summary>
    public class WelrinorSPFacebook : WelrinorSingleton<WelrinorSPFacebook>
    {
        public void LoadFbUserPhoto(FB_UserInfo user, Action<Texture2D> onLoaded, bool cache)
        {
            WelrinorLog.Warn("Facebook photo of " + user.Name + " can't be loaded");
            onLoaded(null);
        }
    }
}
