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
        StartCoroutine(Fetch(url, onDone, noCache));
    }

    private IEnumerator Fetch(string url, Action<string> onDone, bool noCache)
    {
        string text = string.Empty;
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            if (noCache)
            {
                request.SetRequestHeader("Cache-Control", "no-cache");
            }
            yield return request.SendWebRequest();
            if (request.result == UnityWebRequest.Result.Success)
            {
                text = request.downloadHandler.text ?? string.Empty;
                WelrinorLog.Dbg("DownloadText: " + url + " (" + text.Length + " chars)");
            }
            else
            {
                WelrinorLog.Warn("DownloadText: " + url + " failed: " + request.error);
            }
        }
        if (onDone != null)
        {
            onDone(text);
        }
    }
}
