// Stand-in for UnityEngine.WWW (a web request a coroutine can wait on): real HTTP through System.Net.Http, run in the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly string requestUrl;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        volatile float progressValue;
        byte[] result;
        string errorText;
        AssetBundle bundle;

        public WWW(string url)
            : this(url, null, null, null)
        {
        }

        public WWW(string url, WWWForm form)
            : this(url, form.data, null, form.ContentType)
        {
        }

        public WWW(string url, byte[] postData)
            : this(url, postData, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
            : this(url, postData, headers, null)
        {
        }

        // GET without post data, POST with it; the request starts at once.
        WWW(string url, byte[] postData, Dictionary<string, string> headers, string contentType)
        {
            requestUrl = url;
            Task.Run(() => Run(url, postData, headers, contentType ?? "application/x-www-form-urlencoded"));
        }

        // Unity would keep the download in its cache; here it is fetched each time.
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        async Task Run(string url, byte[] postData, Dictionary<string, string> headers, string contentType)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile && !File.Exists(uri.LocalPath) && uri.LocalPath.EndsWith(".unity3d"))
                {
                    // a pack file of the app's own: its art is not here, so it stands as a blank pack
                    result = AssetBundle.Blank(Path.GetFileName(uri.LocalPath));
                }
                else if (uri.IsFile)
                {
                    result = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
                }
                else
                {
                    await Fetch(uri, postData, headers, contentType);
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            finally
            {
                progressValue = 1f;
                done = true;
            }
        }

        async Task Fetch(Uri uri, byte[] postData, Dictionary<string, string> headers, string contentType)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        request.Content.Headers.Remove("Content-Type");
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
            {
                long? length = response.Content.Headers.ContentLength;
                var body = new MemoryStream();
                using (Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token))
                {
                    var buffer = new byte[16384];
                    int n;
                    while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0)
                    {
                        body.Write(buffer, 0, n);
                        if (length > 0)
                        {
                            progressValue = Math.Min(0.99f, (float)body.Length / length.Value);
                        }
                    }
                }
                result = body.ToArray();
                if (!response.IsSuccessStatusCode)
                {
                    errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public bool isDone
        {
            get { return done; }
        }

        public float progress
        {
            get { return progressValue; }
        }

        // Null on success; the failure message or "<status> <reason>" otherwise.
        public string error
        {
            get { return done ? errorText : null; }
        }

        public byte[] bytes
        {
            get { return done && result != null ? result : new byte[0]; }
        }

        public int size
        {
            get { return bytes.Length; }
        }

        // The body as UTF-8 text, without a byte order mark.
        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        // Images are art that is not decoded here: a blank placeholder texture.
        public Texture2D texture
        {
            get { return (Texture2D)Resources.Placeholder(typeof(Texture2D), requestUrl); }
        }

        // Asset bundles are art too: a blank placeholder bundle.
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null)
                {
                    bundle = (AssetBundle)Resources.Placeholder(typeof(AssetBundle), requestUrl);
                }
                return bundle;
            }
        }

        // Stops a download still running.
        public void Dispose()
        {
            if (!done)
            {
                cancel.Cancel();
            }
        }
    }
}
