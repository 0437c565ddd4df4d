// Request loader: starts an AWebRequest (after an optional pause in
// seconds), polls it every frame on a real-time timer and raises OnComplete or OnError with itself.
using System;
using System.Text;
using Network.WebRequestBridge;

public class RequestLoader
{
    public event Action<RequestLoader> OnComplete;
    public event Action<RequestLoader> OnError;

    private Timer _timer;
    /// <summary>
    /// Sums real-time tick deltas until it reaches _delay, the pause in seconds before the request
    /// starts.
    /// </summary>
    private float _waited;
    private float _delay;
    private bool _started;
    /// <summary>
    /// Holds the decoded reply, cached after the first read and reset on each Load.
    /// </summary>
    private string _rawData;
    /// <summary>
    /// Holds a message set by Fail. While it is not null it overrides the request's own error code
    /// and message.
    /// </summary>
    private string _failure;

    public AWebRequest AWebRequest { get; private set; }

    public LoaderErrorCode ErrorCode
    {
        get
        {
            if (_failure != null)
                return LoaderErrorCode.UNSPECIFIED;
            return AWebRequest != null ? AWebRequest.ErrorCode : LoaderErrorCode.NONE;
        }
    }

    public string ErrorMessage
    {
        get
        {
            if (_failure != null)
                return _failure;
            return AWebRequest != null ? AWebRequest.ErrorMessage : string.Empty;
        }
    }

    /// <summary>The reply body as UTF-8 text (null before the request has finished).</summary>
    public string RawData
    {
        get
        {
            // Decoding happens on the first read once there are bytes. An empty body keeps
            // returning null.
            if (_rawData == null && AWebRequest != null && AWebRequest.Bytes.Length > 0)
                _rawData = Encoding.UTF8.GetString(AWebRequest.Bytes);
            return _rawData;
        }
    }

    public void Load(AWebRequest request, string name)
    {
        Load(request, name, 0);
    }

    public void Load(AWebRequest request, string name, int timeToStart)
    {
        // Close unhooks the previous request and timer before the new request's handlers are
        // attached, so a reused loader raises no events for the old request.
        Close();
        AWebRequest = request;
        _rawData = null;
        _failure = null;
        _delay = timeToStart;
        _waited = 0;
        _started = false;
        request.OnDone += RequestDone;
        request.OnError += RequestError;
        // With no pause the request starts at once. The timer is still created because Tick also
        // drives request.Update every frame.
        if (_delay <= 0)
            Begin();
        _timer = Timer.Create<RealTimeTimer>();
        _timer.OnTick += Tick;
    }

    /// <summary>Stops polling; the request is left to its owner.</summary>
    public virtual void Close()
    {
        if (_timer != null)
        {
            _timer.OnTick -= Tick;
            _timer.Stop();
            _timer = null;
        }
        if (AWebRequest != null)
        {
            AWebRequest.OnDone -= RequestDone;
            AWebRequest.OnError -= RequestError;
        }
    }

    private void Begin()
    {
        _started = true;
        AWebRequest.StartRequest();
    }

    private void Tick(Timer timer, float delta)
    {
        // Before the start, each tick adds its delta. With a delay of 2, the request starts on the
        // first tick where the sum reaches 2, and it is polled on that same tick.
        if (!_started)
        {
            _waited += delta;
            if (_waited < _delay)
                return;
            Begin();
        }
        AWebRequest request = AWebRequest;
        // Polling ends when Update returns true. The local copy and the timer comparison keep this
        // code from stopping a new timer or request set up by a Load or Close run from Update's
        // callbacks.
        if (request.Update() && request == AWebRequest && _timer == timer)
        {
            _timer.OnTick -= Tick;
            _timer.Stop();
            _timer = null;
        }
    }

    protected virtual void RequestDone()
    {
        // The handler list is copied to a local, so an unsubscribe during the check cannot turn it
        // null before the call.
        Action<RequestLoader> complete = OnComplete;
        if (complete != null)
            complete(this);
    }

    /// <summary>Reports a reply that arrived but cannot be used.</summary>
    protected void Fail(string message)
    {
        // The message is stored before OnError fires, so handlers reading ErrorCode and
        // ErrorMessage see it.
        _failure = message;
        RequestError();
    }

    private void RequestError()
    {
        Action<RequestLoader> error = OnError;
        if (error != null)
            error(this);
    }
}
