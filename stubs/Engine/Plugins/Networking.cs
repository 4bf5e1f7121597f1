// Stand-in for the engine's UnityEngine.Networking web requests (UnityWebRequest, DownloadHandler,
// UnityWebRequestAsyncOperation). A request hands on to System.Net.Http.HttpClient on a background
// task; the operation is done when the answer (or the error) is in, so a coroutine can yield it.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public partial class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public partial class DownloadHandlerBuffer : DownloadHandler { }

    public partial class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        public override bool isDone => webRequest.isDone;
        public override float progress => webRequest.downloadProgress;
    }

    public partial class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient();
        public const string kHttpVerbGET = "GET";

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isDone => result != Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        /// <summary>
        /// Progress jumps from 0 straight to 1 when the answer is in; Unity reports partial
        /// progress while the body downloads.
        /// </summary>
        public float downloadProgress => isDone ? 1f : 0f;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Each call starts a new fetch; Unity throws if the same request is sent twice.
            Task.Run(Fetch);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Fetch()
        {
            try
            {
                using (var message = new HttpRequestMessage(new HttpMethod(method), url))
                using (var cancel = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan))
                using (var response = await client.SendAsync(message, cancel.Token))
                {
                    var bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                    if (downloadHandler != null) { downloadHandler.data = bytes; downloadHandler.isDone = true; }
                    responseCode = (long)response.StatusCode;
                    if (response.IsSuccessStatusCode) result = Result.Success;
                    else { error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase; result = Result.ProtocolError; }
                }
            }
            catch (Exception e)
            {
                error = e is OperationCanceledException ? "Request timeout" : e.Message;
                result = Result.ConnectionError;
            }
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Dispose frees the request and aborts it if it is
        /// still running.
        /// </summary>
        public void Dispose() { }
    }
}
