// Stand-in for Firebase Dynamic Links: the app is never opened through a link here, so no link arrives and the event
// is never raised.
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
    }
}
