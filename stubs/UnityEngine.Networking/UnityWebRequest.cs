// A stand-in for Unity's web requests (not the real engine): Get does a real HTTP GET.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone => task.IsCompleted;
    }

    public class UnityWebRequest
    {
        /// <summary>
        /// Every request here gives up after ten seconds; Unity's UnityWebRequest waits without
        /// limit unless its timeout is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            op.task = Task.Run(async () =>
            {
                try
                {
                    using var response = await client.GetAsync(url);
                    responseCode = (long)response.StatusCode;
                    downloadHandler.text = await response.Content.ReadAsStringAsync();
                }
                catch (Exception) { isNetworkError = true; }
            });
            return op;
        }
    }
}
