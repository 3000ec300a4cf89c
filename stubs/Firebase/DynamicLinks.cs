// Stand-in for Firebase Dynamic Links: the app is never opened through a link here, so no link arrives by itself; only
// a test's own TestReceive call raises the event.
using System;

namespace Firebase.DynamicLinks
{
    public class ReceivedDynamicLink
    {
        public ReceivedDynamicLink(Uri url) { Url = url; }

        public Uri Url { get; private set; }
    }

    public class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLinkEventArgs(ReceivedDynamicLink link) { ReceivedDynamicLink = link; }

        public ReceivedDynamicLink ReceivedDynamicLink { get; private set; }
    }

    public static class DynamicLinks
    {
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;

        public static void TestReceive(Uri url)
        {
            DynamicLinkReceived?.Invoke(null, new ReceivedDynamicLinkEventArgs(new ReceivedDynamicLink(url)));
        }
    }
}
