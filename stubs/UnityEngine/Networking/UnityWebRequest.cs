// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient; a coroutine waits on SendWebRequest.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient();
        private readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>();
        private HttpContent mContent;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public bool isHttpError
        {
            get { return responseCode >= 400; }
        }

        public bool isDone { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET");
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST") { mContent = new FormUrlEncodedContent(formData.mFields) };
        }

        public void SetRequestHeader(string name, string value)
        {
            mHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(Send).ContinueWith(t => Host.Engine.Post(() =>
            {
                isDone = true;
                operation.Complete();
            }));
            return operation;
        }

        private async Task Send()
        {
            try
            {
                HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url) { Content = mContent };
                foreach (KeyValuePair<string, string> header in mHeaders)
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                // A timeout of 0 means a 100-second limit here, but in Unity it means no timeout
                // at all.
                using (var cancel = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : TimeSpan.FromSeconds(100)))
                {
                    HttpResponseMessage response = await sClient.SendAsync(message, cancel.Token);
                    responseCode = (long)response.StatusCode;
                    downloadHandler.mData = await response.Content.ReadAsByteArrayAsync();
                    if (responseCode >= 400)
                    {
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
        }

        /// <summary>
        /// Dispose is empty here, whereas Unity's Dispose releases the request. A send that has
        /// already started still runs to the end and then completes its operation.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
