/*
 * Listens for Firebase dynamic links and logs the URL of each one received.
 */
using Firebase.DynamicLinks;
using System;
using Welrinor;
using UnityEngine;

public class WelrinorDynamicLink : Welrinor.WelrinorSingleton<WelrinorDynamicLink>
{
    public void Initialize()
    {
        // Removing the handler before adding it keeps repeated Initialize calls from subscribing
        // it twice; removing an absent handler does nothing.
        DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
        DynamicLinks.DynamicLinkReceived += OnDynamicLink;
    }

    protected override void RefreshPause()
    {
        base.RefreshPause();
        // Subscribes again on resume unless the session counts as continued.
        if (!Welrinor.LocalAnalytics.Instance.IsContinuedSession)
        {
            Initialize();
        }
    }

    private void OnDynamicLink(object sender, EventArgs args)
    {
        Debug.LogWarning("OnDynamicLink");
        ReceivedDynamicLinkEventArgs receivedDynamicLinkEventArgs = args as ReceivedDynamicLinkEventArgs;
        WelrinorLog.Info("Dynamic Link -->> " + receivedDynamicLinkEventArgs.ReceivedDynamicLink.Url.OriginalString);
    }
}
