using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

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
            StartCoroutine(Fetch(url, onDone, noCache, false));
        }

        /// <summary>
        /// Like Download, but onDone is called only with a valid picture and never on failure.
        /// </summary>
        public void DownloadValid(string url, Action<Texture2D> onDone, bool noCache = false)
        {
            StartCoroutine(Fetch(url, onDone, noCache, true));
        }

        private IEnumerator Fetch(string url, Action<Texture2D> onDone, bool noCache, bool validOnly)
        {
            Texture2D texture = null;
            using (UnityWebRequest request = UnityWebRequest.Get(url))
            {
                if (noCache)
                {
                    request.SetRequestHeader("Cache-Control", "no-cache");
                }
                yield return request.SendWebRequest();
                if (request.result == UnityWebRequest.Result.Success)
                {
                    texture = new Texture2D(2, 2);
                    texture.LoadImage(request.downloadHandler.data);
                }
                else
                {
                    WelrinorLog.Warn("DownloadImage: " + url + " failed: " + request.error);
                }
            }
            if (validOnly && !IsValidTex2D(texture))
            {
                if (texture != null)
                {
                    Destroy(texture);
                }
                yield break;
            }
            if (onDone != null)
            {
                onDone(texture);
            }
        }
    }
}
