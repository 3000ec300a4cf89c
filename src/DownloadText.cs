using System;
using System.Collections;
using UnityEngine.Networking;
using Welrinor;

/// <summary>
/// Downloads a text file over HTTP and hands its text to a callback. A failed download hands
/// over an empty string, so every caller hears back once.
/// </summary>
public class DownloadText : WelrinorSingleton<DownloadText>
{
    /// <summary>
    /// Starts the download of url; onDone gets the text, or an empty string on failure. With
    /// noCache the request asks every cache on the way for a fresh copy.
    /// </summary>
    public void Download(string url, Action<string> onDone, bool noCache)
    {
        StartCoroutine(Fetch(url, noCache, "DownloadText", handler =>
        {
            string text = string.Empty;
            if (handler != null)
            {
                text = handler.text ?? string.Empty;
                WelrinorLog.Dbg("DownloadText: " + url + " (" + text.Length + " chars)");
            }
            if (onDone != null)
            {
                onDone(text);
            }
        }));
    }

    /// <summary>
    /// Fetches url and hands onDone what arrived, or null on failure, which is logged under the
    /// caller's name. With noCache the request asks every cache on the way for a fresh copy.
    /// </summary>
    internal static IEnumerator Fetch(string url, bool noCache, string caller, Action<DownloadHandler> onDone)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            if (noCache)
            {
                request.SetRequestHeader("Cache-Control", "no-cache");
            }
            yield return request.SendWebRequest();
            if (request.result == UnityWebRequest.Result.Success)
            {
                onDone(request.downloadHandler);
            }
            else
            {
                WelrinorLog.Warn(caller + ": " + url + " failed: " + request.error);
                onDone(null);
            }
        }
    }
}
