using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Pictures fetched from the network.
    /// </summary>
    public class DownloadImage : WelrinorSingleton<DownloadImage>
    {
        /// <summary>
        /// A picture that arrived whole: there is one and it is not the engine's error picture.
        /// </summary>
        public bool IsValidTex2D(Texture2D texture)
        {
            return texture != null && !MyUtilities.isErrorImage(texture);
        }
    }
}
