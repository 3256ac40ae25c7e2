// Stands in for the Unity engine: WWW and WWWForm, a real transfer over HTTP done with the framework's HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly Task _transfer;

        public WWW(string url)
        {
            _transfer = send(HttpMethod.Get, url, null);
        }

        public WWW(string url, WWWForm form)
        {
            _transfer = send(HttpMethod.Post, url, form.content());
        }

        public bool isDone { get { return _transfer.IsCompleted; } }

        // null on a 2xx reply; otherwise the status, or why no reply came.
        public string error { get; private set; }

        public string text { get; private set; }

        /// <summary>
        /// Gives a new blank texture on every read, unlike Unity, which decodes the downloaded
        /// bytes into an image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(); } }

        private async Task send(HttpMethod method, string url, HttpContent content)
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(method, url) { Content = content })
                using (HttpResponseMessage response = await client.SendAsync(message, _cancel.Token))
                {
                    text = await response.Content.ReadAsStringAsync(_cancel.Token);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose()
        {
            _cancel.Cancel();
        }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        private readonly List<(string fieldName, byte[] contents, string fileName)> _files = new List<(string, byte[], string)>();

        public void AddField(string fieldName, string value)
        {
            _fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName)
        {
            _files.Add((fieldName, contents, fileName));
        }

        // URL-encoded without files, multipart with them.
        internal HttpContent content()
        {
            if (_files.Count == 0) return new FormUrlEncodedContent(_fields);
            MultipartFormDataContent multipart = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in _fields) multipart.Add(new StringContent(field.Value), field.Key);
            foreach (var file in _files) multipart.Add(new ByteArrayContent(file.contents), file.fieldName, file.fileName);
            return multipart;
        }
    }
}
