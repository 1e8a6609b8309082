// Stand-in for the Unity engine's web requests (not the real engine): real HTTP through
// HttpClient, so the standard http_proxy and https_proxy settings apply.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int value) => AddField(fieldName, value.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly HttpRequestMessage request;

        UnityWebRequest(HttpRequestMessage request) { this.request = request; }

        public bool isError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(new HttpRequestMessage(HttpMethod.Get, uri));

        public static UnityWebRequest Post(string uri, WWWForm formData) =>
            new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formData.fields) });

        public void SetRequestHeader(string name, string value) => request.Headers.TryAddWithoutValidation(name, value);

        public void Dispose() => request.Dispose();

        /// <summary>Sends the request and waits for the answer, so a run repeats the same frames; the operation is done when it returns.</summary>
        public AsyncOperation Send()
        {
            try
            {
                using HttpResponseMessage response = client.Send(request);
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                isError = true;
                error = e.Message;
            }
            return new AsyncOperation { isDone = true };
        }
    }
}
