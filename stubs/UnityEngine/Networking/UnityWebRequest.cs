// Stand-in for the game engine (Unity): UnityWebRequest. A GET to a loopback address (127.0.0.0/8, localhost, ::1) is
// a real HTTP request through HttpClient; any other host fails at once with a connection error, as it does on this
// machine, so no run sends traffic outside it. The request is driven as an AsyncOperation that a coroutine yields.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3 }

        const int RedirectLimit = 32;

        // No proxy and no automatic redirects: a redirect is followed here only to another loopback address.
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false });

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        CancellationTokenSource cancel;
        UnityWebRequestAsyncOperation operation;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandler() };
        }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        /// <summary>The failure's text; null while the request has not failed.</summary>
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        /// <summary>Starts the request. A loopback GET runs on HttpClient and the operation is done when it answers; any
        /// other host, or a URL that is not http(s), is done at once with a connection error.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its instance cannot be reused");
            operation = new UnityWebRequestAsyncOperation();
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !IsLoopbackHttp(uri))
            {
                CannotConnect();
            }
            else
            {
                cancel = new CancellationTokenSource();
                Task.Run(() => Fetch(uri, cancel.Token));
            }
            return operation;
        }

        async Task Fetch(Uri uri, CancellationToken token)
        {
            try
            {
                for (int redirects = 0; ; redirects++)
                {
                    using (var message = new HttpRequestMessage(new HttpMethod(method), uri))
                    {
                        foreach (var pair in headers) message.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                        using (HttpResponseMessage response = await client.SendAsync(message, token).ConfigureAwait(false))
                        {
                            int code = (int)response.StatusCode;
                            Uri location = response.Headers.Location;
                            if (code >= 300 && code < 400 && location != null)
                            {
                                if (redirects >= RedirectLimit)
                                {
                                    Finish(Result.ConnectionError, code, "Redirect limit exceeded", null);
                                    return;
                                }
                                uri = location.IsAbsoluteUri ? location : new Uri(uri, location);
                                if (!IsLoopbackHttp(uri))
                                {
                                    CannotConnect();
                                    return;
                                }
                                continue;
                            }
                            byte[] body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                            if (code >= 400)
                                Finish(Result.ProtocolError, code, "HTTP/1.1 " + code + " " + response.ReasonPhrase, body);
                            else
                                Finish(Result.Success, code, null, body);
                            return;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Finish(Result.ConnectionError, 0, "Request aborted", null);
            }
            catch (HttpRequestException)
            {
                CannotConnect();
            }
        }

        static bool IsLoopbackHttp(Uri uri)
        {
            return (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) && uri.IsLoopback;
        }

        void CannotConnect()
        {
            Finish(Result.ConnectionError, 0, "Cannot connect to destination host", null);
        }

        void Finish(Result outcome, long code, string failure, byte[] body)
        {
            if (operation.isDone) return;
            if (body != null && downloadHandler != null) downloadHandler.data = body;
            responseCode = code;
            error = failure;
            result = outcome;
            Thread.MemoryBarrier();
            operation.isDone = true;
        }

        /// <summary>Ends a request still on its way; it finishes as aborted.</summary>
        public void Dispose()
        {
            if (cancel != null)
            {
                if (!operation.isDone) cancel.Cancel();
                cancel = null;
            }
        }
    }

    public class DownloadHandler
    {
        /// <summary>The body received; null until the response arrived.</summary>
        public byte[] data { get; internal set; }

        /// <summary>The body read as UTF-8 text; null until the response arrived.</summary>
        public string text { get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { }
    }
}
