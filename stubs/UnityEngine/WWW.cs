// Stand-in for the Unity engine: WWW, an HTTP request made for real through System.Net.Http (file:// reads the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        internal static readonly HttpClient sClient = new HttpClient();

        private readonly string mUrl;
        private Task mTask;
        private byte[] mBytes;
        private string mError;
        private Dictionary<string, string> mHeaders = new Dictionary<string, string>();
        private AssetBundle mBundle;

        public WWW(string url) : this(url, (HttpContent)null) { }

        public WWW(string url, WWWForm form) : this(url, form.Content()) { }

        public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData)) { }

        private WWW(string url, HttpContent content)
        {
            mUrl = url;
            mTask = Run(content, null);
            EngineLoop.AddPending(mTask);
        }

        private WWW(string url, Func<Task<byte[]>> fetch)
        {
            mUrl = url;
            mTask = Run(null, fetch);
            EngineLoop.AddPending(mTask);
        }

        // Keeps the download in Caching's folder, by address and version; a later call reads it from there.
        public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, version, 0u); }

        /// <summary>
        /// In this stub crc is never passed on or checked, while Unity checks a non-zero crc
        /// against the downloaded bundle.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc)
        {
            string file = Caching.PathFor(url, version);
            WWW www = null;
            www = new WWW(url, async () =>
            {
                if (File.Exists(file)) return File.ReadAllBytes(file);
                byte[] data = await www.Fetch(null);
                if (www.mError == null) File.WriteAllBytes(file, data);
                return data;
            });
            return www;
        }

        private async Task Run(HttpContent content, Func<Task<byte[]>> fetch)
        {
            await Task.Yield();
            try { mBytes = fetch != null ? await fetch() : await Fetch(content); }
            catch (Exception e)
            {
                mError = e.InnerException != null ? e.InnerException.Message : e.Message;
                mBytes = mBytes ?? new byte[0];
            }
        }

        private async Task<byte[]> Fetch(HttpContent content)
        {
            Uri uri = new Uri(mUrl);
            if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
            using (HttpResponseMessage response = content == null ? await sClient.GetAsync(uri) : await sClient.PostAsync(uri, content))
            {
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                mHeaders = headers;
                if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        public string url { get { return mUrl; } }

        public bool isDone { get { return mTask.IsCompleted; } }

        /// <summary>
        /// Only 0 or 1 here, unlike Unity, which reports the share downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        public string error { get { return isDone ? mError : null; } }

        public byte[] bytes { get { return isDone ? mBytes : new byte[0]; } }

        public string text { get { return isDone ? TextAsset.Decode(mBytes) : ""; } }

        public Dictionary<string, string> responseHeaders { get { return isDone ? mHeaders : new Dictionary<string, string>(); } }

        // The downloaded data read as a bundle; null when it is not one.
        public AssetBundle assetBundle
        {
            get
            {
                if (mBundle == null && isDone && mError == null) mBundle = AssetBundle.Read(mBytes);
                return mBundle;
            }
        }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose frees the request.
        /// </summary>
        public void Dispose() { }
    }
}
