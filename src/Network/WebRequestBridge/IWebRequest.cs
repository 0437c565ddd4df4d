/*
 * Declares a disposable web-request contract: start it, poll it with Update, then read response
 * bytes or an error code and message, with completion and error events.
 */
namespace Network.WebRequestBridge
{
    using System;

    public interface IWebRequest : IDisposable
    {
        event Action OnDone;
        event Action OnError;

        string Url { get; }
        LoaderErrorCode ErrorCode { get; }
        string ErrorMessage { get; }

        void StartRequest();
        bool Update();

        byte[] Bytes { get; }
        byte[] RequestBody { get; }
    }
}
