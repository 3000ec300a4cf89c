// Stand-in for Firebase Cloud Messaging: no push service is reachable here, so no token or message arrives by itself;
// only a test's own TestReceive call delivers a message to the subscribers.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public FirebaseMessage(IDictionary<string, string> data) { Data = data; }

        public IDictionary<string, string> Data { get; private set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }

        public FirebaseMessage Message { get; private set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
    }

    public static class FirebaseMessaging
    {
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;

        public static void TestReceive(IDictionary<string, string> data)
        {
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(new FirebaseMessage(data)));
        }
    }
}
