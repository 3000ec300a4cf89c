using System;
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

        /// <summary>
        /// Starts the download of url; onDone gets the texture, or null when the download failed.
        /// With noCache the request asks every cache on the way for a fresh copy.
        /// </summary>
        public void Download(string url, Action<Texture2D> onDone, bool noCache)
        {
            Fetch(url, onDone, noCache, false);
        }

        /// <summary>
        /// Like Download, but onDone is called only with a valid picture and never on failure.
        /// </summary>
        public void DownloadValid(string url, Action<Texture2D> onDone, bool noCache = false)
        {
            Fetch(url, onDone, noCache, true);
        }

        private void Fetch(string url, Action<Texture2D> onDone, bool noCache, bool validOnly)
        {
            StartCoroutine(DownloadText.Fetch(url, noCache, "DownloadImage", handler =>
            {
                Texture2D texture = null;
                if (handler != null)
                {
                    texture = new Texture2D(2, 2);
                    texture.LoadImage(handler.data);
                }
                if (validOnly && !IsValidTex2D(texture))
                {
                    if (texture != null)
                    {
                        Destroy(texture);
                    }
                    return;
                }
                if (onDone != null)
                {
                    onDone(texture);
                }
            }));
        }
    }
}
