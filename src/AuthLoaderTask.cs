/*
 * Runs one auth request as an async task. A caller first builds the request with SetHybridRequest,
 * GetHybridRequest or CreateWorldRequest, then calls Start, which hands it to the JSONLoader. The
 * task listens to the loader's events and completes or cancels when one of them fires, detaching
 * its handlers on every exit.
 */
using System;
using Network.WebRequestBridge;

public class AuthLoaderTask : AAsyncTask 
{
	public const string ODIN = "odin";
	public const string IDFA = "idfa";
	public const string OS_VERSION = "os";

	private AWebRequest mRequest = null;
	private JSONLoader mLoader = null;
	private string mUserId = null;
	private readonly IServiceContainer _container;

	public AuthLoaderTask(JSONLoader loader, string userId, IServiceContainer container) 
        : base() 
    {
		this.mLoader = loader;
		this.mUserId = userId;
		this._container = container;
	}

	/// <summary>
	/// Targets the link route and sends no hardware fields; the session and key become the hybrid
	/// fields that AuthRequest adds when the session is non-empty.
	/// </summary>
	public void SetHybridRequest(string sessionId, string authKey, bool isFacebookRequest = false) {
		IConfig config = this._container.Use<IConfig>();
        AuthRequest request = new AuthRequest(config.GetRouteURL(config.LinkRoute), new System.Collections.Generic.Dictionary<string, string>(), this._container) {RequestForFacebook = isFacebookRequest};
		request.UserId = this.mUserId;
		request.HybridSession = sessionId;
		request.AuthKey = authKey;
		this.mRequest = request.ToWebRequest();
	}

	public void GetHybridRequest(bool isFacebookRequest = false) {
		this.GetRequest(false, isFacebookRequest);
	}

	public void CreateWorldRequest(bool isFacebook = false) {
		this.GetRequest(true, isFacebook);
	}

	/// <summary>
	/// Both public entry points end here and differ only in the create flag; the auth route gets
	/// the odin, idfa and os values from hardware info.
	/// </summary>
	private void GetRequest(bool createWorld, bool isFacebookRequest = false) {
	    DebugLogs.D.Log("Social", "create world = " + createWorld + "   isFacebookRequest " + isFacebookRequest);

		IConfig config = this._container.Use<IConfig>();
		System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
        headers.Add(ODIN, this._container.Use<IHardwareInfo>().Odin);
        headers.Add(IDFA, _container.Use<IHardwareInfo>().Idfa);
        headers.Add(OS_VERSION, _container.Use<IHardwareInfo>().OperatingSystemExtendedVersion);
	    AuthRequest request = new AuthRequest(config.GetRouteURL(config.AuthRoute), headers, this._container) {CreateWorld = createWorld, RequestForFacebook = isFacebookRequest};
	    DebugLogs.D.Log("Common", isFacebookRequest ? "GetFacebookRequest " : "GetRequest odin: " + headers[ODIN]);
		request.UserId = this.mUserId;

		this.mRequest = request.ToWebRequest();
	}

	public override int Priority { get { return 0; } }

	public override void Start() {
		base.Start();
		// Handlers are attached before Load, so a completion or error raised while loading still
		// reaches this task.
		this.mLoader.OnComplete += this.Finish;
		this.mLoader.OnError += this.OnError;
		this.mLoader.Load(this.mRequest, "GetHybrid");
	}

	/// <summary>
	/// Closes the loader and detaches the handlers without calling complete or cancel.
	/// </summary>
	public override void Stop() {
		this.mLoader.Close();
		this.UnInit();
	}

	public JSONLoader Loader { get { return this.mLoader; } }

	private void UnInit() {
		try {
			this.mLoader.OnComplete -= this.Finish;
			this.mLoader.OnError -= this.OnError;
		} catch(Exception){
		}
	}

	/// <summary>
	/// Handlers are detached before reporting, so the loader no longer calls back into this task.
	/// </summary>
	private void Finish(RequestLoader _loader) {
		this.UnInit();
		this.CallComplete();
	}


	private void OnError(RequestLoader _loader) {
		DebugLogs.D.LogWarning("Common", string.Format("AuthLoaderTask error: {0}({1})", this.mLoader.ErrorMessage, this.mLoader));
		this.UnInit();
		this.CallCancel();
	}
}
