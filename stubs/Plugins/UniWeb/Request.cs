// Stand-in for UniWeb's Request: sends the request through System.Net.Http and is polled through isDone.
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
    public class Request
    {
        /// <summary>Proxy for every request sent from now on; null sends them directly.</summary>
        public static Uri proxy;

        /// <summary>Seconds before the request fails with a TimeoutException; 0 or less waits without limit.</summary>
        public float timeout;
        public Exception exception;
        public Response response;

        private readonly string mMethod;
        private readonly string mUri;
        private readonly HttpContent mBody;
        private volatile bool mDone;

        public Request(string method, string uri)
        {
            mMethod = method;
            mUri = uri;
        }

        /// <summary>A POST of the form's fields.</summary>
        public Request(string uri, WWWForm form)
            : this("POST", uri)
        {
            // The engine stand-in keeps the form's encoding to itself (WWWForm.Content), so it is
            // read through reflection rather than encoded a second time here.
            mBody = (HttpContent)typeof(WWWForm).GetMethod("Content", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        }

        public bool isDone
        {
            get { return mDone; }
        }

        public void Send()
        {
            Uri usedProxy = proxy;
            EngineLoop.AddPending(Task.Run(() => Run(usedProxy)));
        }

        private async Task Run(Uri usedProxy)
        {
            var handler = new HttpClientHandler();
            if (usedProxy != null)
            {
                handler.Proxy = new WebProxy(usedProxy);
                handler.UseProxy = true;
            }
            try
            {
                using (var client = new HttpClient(handler))
                using (var message = new HttpRequestMessage(new HttpMethod(mMethod), mUri))
                {
                    client.Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan;
                    message.Content = mBody;
                    try
                    {
                        using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
                        {
                            response = new Response(await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                        }
                    }
                    catch (TaskCanceledException e)
                    {
                        throw new TimeoutException("The request to " + mUri + " timed out", e);
                    }
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            mDone = true;
        }
    }
}
