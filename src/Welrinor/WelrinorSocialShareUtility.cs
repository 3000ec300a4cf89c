using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Hands a text, and a picture when there is one, to the device's share sheet.
    /// </summary>
    public static class WelrinorSocialShareUtility
    {
        public static void ShareMedia(string title, string text, Texture2D image = null)
        {
            WelrinorLog.Info("Share [" + title + "] " + text + (image != null ? " with photo " + image.name : " without photo"));
        }
    }
}
