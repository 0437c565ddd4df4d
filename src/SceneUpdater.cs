/*
 * Persistent scene object that ties together the app lifecycle, error dialogs, reloads and payment
 * verification. When the container is set, it stores crash logs and hooks the logger into Unity's
 * log stream. Each frame it updates the game data loader once the shared controller is
 * initialized, runs async work and sends fps and memory metrics. Pausing saves game data, resets
 * the loader and stops the tick scheduler. Resuming checks ad rewards and, when ReloadOnError is
 * set, either reloads to the main scene after a long pause or re-authenticates silently. Server
 * errors show one native dialog whose OK reloads the app.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Scripts.Common;
using Assets.Scripts.Common.Services;
using Assets.Scripts.Core;

using Garsatia.Core.Log;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Guilds.Models;
using UnityEngine;
using Debug = UnityEngine.Debug;

[CreateMonoObject("SceneUpdater", true)]
public partial class SceneUpdater : ServiceBaseMonoBehaviour, ISceneUpdater
{
    public event EventHandler OnReloadApp;
    /// <summary>
    /// True while Pause is holding back a crash report, so a short resume can make it ready to send
    /// again.
    /// </summary>
    private bool _savedCrashReportState;
    private bool _shouldReloadApp;
    public bool SkipAuthentication { get; set; }
    public PerformanceStatSender PerformanceStatSender { get; set; }

    public GameScene CurrentScene
    {
        get { return Use<IScenesController>().CurrentScene; }
    }

    public GameScene PreviousScene
    {
        get { return Use<IScenesController>().PreviousScene; }
    }

    public override void OnContainerSet()
    {
        // When crash info exists, the logger's saved logs are stored with it before the log
        // handler is registered.
        if (UncaughtExceptionReporter.HasCrashInfo)
        {
            var savedLogs = Use<ILoggerEx>().ReadLogs();
            UncaughtExceptionReporter.SaveLog(savedLogs);
        }

        RegisterLogHandler();
    }

    public void RegisterLogHandler()
    {
        // Removing first keeps a single subscription when this runs more than once.
        Application.logMessageReceived -= Use<ILoggerEx>().LogHandler;
        Application.logMessageReceived += Use<ILoggerEx>().LogHandler;
    }

    protected override void OnDispose()
    {
        Application.logMessageReceived -= Use<ILoggerEx>().LogHandler;
        base.OnDispose();
    }

    public void Start()
    {
        // Keeps this object across scene loads, so Update keeps running and reloads can switch
        // scenes from here.
        DontDestroyOnLoad(gameObject);

        Use<IHardwareInfo>().ApplicationNeedReload += ReloadApp;
    }

    public void OnApplicationQuit()
    {
        DebugLogs.D.Log("Loading", "OnApplicationQuit");
        // Game data is saved before the logger is disposed; quitting sets
        // ApplicationPausedBeforeExit to true, as pausing does.
        Container.Use<IGameDataLoader>().SaveGameDataImmidiately();
        Use<ILoggerEx>().Dispose();

        PlayerPreferences.ApplicationPausedBeforeExit = true;
    }

    private void OnApplicationPause(bool pause)
    {
        DebugLogs.D.Log("Loading", "OnApplicationPause : " + pause);
        // While a scene is loading, both pause and resume are ignored: nothing is saved and no
        // pause time is recorded.
        if (IsLoading())
        {
            return;
        }

        PlayerPreferences.ApplicationPausedBeforeExit = pause;
        // Runs on both pause and resume, so game data is saved and the loader reset each time.
        UninitTransport();

	    if (!pause)
	    {
		    CheckReward();
	    }

        if (pause)
        {
            Pause();
        }
        else if (Use<IConfig>().ReloadOnError)
        {
            RealodIfNeed();
        }
    }

    /// <summary>
    /// Set by Pause; before the first pause it counts from object creation.
    /// </summary>
    private DateTime _pauseStart = DateTime.Now;

    /// <summary>
    /// The limit is 60 s in Main and 300 s in other scenes. For example, a 90 s pause resumes
    /// normally in a battle scene but reloads in Main unless a payment is in progress. A negative
    /// duration, as after the clock is set back, also reloads. The scheduler restarts on every
    /// path.
    /// </summary>
    private void RealodIfNeed()
    {
        const int maxDurationMenu = 60;
        const int maxDurationGame = 60 * 5;

        var maxDuration = Use<IScenesController>().CurrentScene == GameScene.Main ? maxDurationMenu : maxDurationGame;

        var pauseDuration = (DateTime.Now - _pauseStart).TotalSeconds;
        if (pauseDuration >= maxDuration || pauseDuration < 0)
        {
            if (!Use<IConfig>().PaymentInProgress)
            {
                RealodIfNotInPayment();
            }
        }
        else
        {
            NoNeedReloadAfterPause();
        }

        Use<ITickController>().StartScheduler();
    }

    /// <summary>
    /// A crash report held back by Pause is made ready again only if the crash flag is still set.
    /// </summary>
    private void NoNeedReloadAfterPause()
    {
        Use<ISocialUser>().SilentAuth();
        SocialManager.Instance.FBLoginInProgress = false;

        if (_savedCrashReportState)
        {
            if (PlayerPreferences.CrashedWithUncaughtException)
            {
                PlayerPreferences.ReadyToSendUncaughtException = true;
            }

            _savedCrashReportState = false;
        }
    }

    /// <summary>
    /// Logs the unload event and clears tournament initialization and the session battle count
    /// before reloading.
    /// </summary>
    private void RealodIfNotInPayment()
    {
        UserEventLog.LogEvent(UserEventType.loading_evt, null,
            EvtLoadingSender.LoadingEvent._020_unload_bundles.ToString(), "000", "0");
        TimeTracker.Instance.Start(EvtLoadingSender.LoadingEvent._020_unload_bundles.ToString());
        Locator.VisitUserHybridId = Use<ISocialManager>().MapOwnerId;
        DLFTournament.TournamentInitializationPassed = false;
        DLFBattleManagerViewController.TournamentBattlesOnSession = 0;

        var sharedController = Use<ISharedController>();
        if (sharedController != null && Use<ISocialManager>().MapOwnerId != Use<IConfig>().UserId)
        {
            Use<ISocialManager>().SetNewMapOwner(Use<IConfig>().UserId);
        }

        ReloadApp(ReloadResaon.PauseTimeLimit);
    }

    private void Pause()
    {
        // A pending crash report is withheld during the pause and remembered in
        // _savedCrashReportState.
        if (PlayerPreferences.CrashedWithUncaughtException && PlayerPreferences.ReadyToSendUncaughtException)
        {
            _savedCrashReportState = true;
            PlayerPreferences.ReadyToSendUncaughtException = false;
        }

		PlayerPreferences.WasAuthenticatedBeforePause = Use<ISocialUser>().AuthenticatedInGameCenter;
        Use<ISocialUser>().DismissDialogs();
        Use<ITickController>().StopScheduler();
        // This timestamp drives the reload decision on resume.
        _pauseStart = DateTime.Now;
    }

    private void UninitTransport()
    {
        Container.Use<IGameDataLoader>().SaveGameDataImmidiately();
        Container.Reset<IGameDataLoader>();
    }

    private void CheckReward()
    {
        // Skipped during the old tutorial and before a user hybrid id exists; a null IAdReward is
        // skipped as well.
        if (!TutorialModel.InTutorialOld && Use<IConfig>().UserHybridId != null)
        {
            var reward = Use<IAdReward>();
            if (reward != null)
            {
                reward.CheckRewards();
            }
        }
    }

    private bool IsLoading()
    {
        return Use<IScenesController>().State == LoadingSceneSate.Loading;
	}

	public void GameDataLoaderOnReload(string text)
	{
		GameDataReload(text);
	}

	public void GameDataReload(string text, string title = null, ServerError errorCode = ServerError.SERVER_REQUEST_FAILED)
    {
        // Without ReloadOnError nothing happens: no logs are sent and no dialog is shown.
        if (!Use<IConfig>().ReloadOnError)
        {
            return;
        }

        Use<ILoggerEx>().SendLog();

        ShowNativeErrorDialog(text, title, errorCode, ErrorDialogOkPressedHandler);
        Use<IStartBattleProxy>().ClearZoomMode();
        Use<IGameStateService>().OpenBattleSceneWindowType = EventOnBattleSceneStart.NONE;
    }

    public void ShowErrorDialog(string text, string title, ServerError errorCode, Action onOkPressedAction)
    {
        ShowNativeErrorDialog(text, title, errorCode, onOkPressedAction);
    }

    private void ShowNativeErrorDialog(string text, string title, ServerError errorCode, Action onOkPressedAction)
    {
        // Locator.HasError allows one error dialog at a time; it is set before showing, and
        // nothing here clears it.
        if (Locator.HasError)
        {
            return;
        }

        string actionName = string.Empty;
        // When localization is ready, the title, a non-empty text and the button name are treated
        // as keys; otherwise a fixed English title and "OK" are used and the text is shown as
        // given.
        title = string.IsNullOrEmpty(title) ? "server_error_title" : title;
        try
        {
            if (Locale.IsInitialized)
            {
                title = Locale.Instance.GetString(title);
                if (!string.IsNullOrEmpty(text))
                {
                    text = Locale.Instance.GetString(text);
                }
                actionName = Locale.Instance.GetString("ok_button");
            }
            else
            {
                title = "Server error";
                actionName = "OK";
            }
        }
        catch (Exception ex)
        {
            // A localization failure only logs a warning; values already localized are kept, and
            // actionName may stay empty.
            DebugLogs.D.LogWarning("Common", ex.Message);
        }

        // A non-default code is put on its own first line, so code 5 with text "x" shows "5\nx".
        if (errorCode != default(ServerError))
        {
            text = ((int)errorCode) + "\n" + text;
        }

        Locator.HasError = true;

        Locator.DialogManager.ActionListener.ShowOkDialog(title, text, actionName,  delegate(bool _result)
        {
                // The callback runs whatever bool the dialog passes back.
                onOkPressedAction();
        });
    }


    public void ErrorDialogOkPressedHandler()
    {
        // Batched data is dropped before the reload that follows an accepted server error (before
        // the world loads there is no transport, and nothing is batched).
        if (Container.IsRegistred<IGameDataLoader>())
            Use<IGameDataLoader>().ClearBatchStorage();
        ReloadApp(ReloadResaon.NativeDialogErrorAccepted);
    }

	public void Update()
	{
		// The game data loader is updated only once the shared controller reports that it is
		// initialized.
		if (Locator.SharedController != null && Locator.SharedController.IsInitialized)
		{
			Container.Use<IGameDataLoader>().Update();
		}

        Use<IHardwareInfo>().UpdateWarningPrefs();
        AsyncMgr.Instance.Update();

		if (PerformanceStatSender != null)
		{
			// _timeLeft starts at 0, so metrics go out on the first frame and then after every 60
			// seconds of frame time.
			_timeLeft -= Time.deltaTime;

			if (_timeLeft <= 0)
			{
				float fps = HUDFPS.Fps;
				// Fps is capped at 60, and a reading of zero or below is not sent.
				if (fps > 60f) fps = 60f;
				if (fps > 0)
				{
					PerformanceStatSender.SendMetric("fps", fps.ToString()); 
				}

				double heapAllocatedSize = Use<IResourcesUsageUtility>().GetHeapAllocatedSize();	// in bytes
				// Bytes are divided by 1048576 (1024 × 1024), so 52428800 bytes is sent as "50".
				var stringMb = (heapAllocatedSize / 1048576D).ToString();
				PerformanceStatSender.SendMetric("mem", stringMb);

				_timeLeft = 60f;
			}
		}

        CheckUserIdToClipboard();
	}

    public void IapPurchaseSucceededHandler(string data, string transactionId, string productId, string additionalData)
    {
		DebugLogs.D.Log("Common", "IAP: IapPurchaseSucceededHandler, productId=" + productId + ", receipt=" + !string.IsNullOrEmpty(data));
        // Editor platforms skip server verification entirely.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor) return;

        PaymentServiceCall paymentCall;
        // Wp builds send the receipt, transaction id and product id; iPhone sends the receipt and
        // transaction id; other platforms send the receipt ASCII-encoded as Base64 in a plain
        // string, so "ab" becomes "YWI=".
        if (Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Wp_INT || Use<IConfig>().BuildTypeId == Garsatia.Core.Config.BuildType.Wp)
        {
            var paramsDict = new Dictionary<string, string>
            {
                {"receipt", data},
                {"transactionId", transactionId},
                {"productId", productId},
            };
            paymentCall = Locator.Services.Execute(CustomService.Payment, paramsDict) as PaymentServiceCall;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            var paramsDict = new Dictionary<string, string>
            {
                {"receipt", data},
                {"transactionId", transactionId},
            };
            paymentCall = Locator.Services.Execute(CustomService.Payment, paramsDict) as PaymentServiceCall;
        }
        else
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(data);
            string base64 = Convert.ToBase64String(bytes);
            paymentCall = Locator.Services.Execute(CustomService.Payment, base64) as PaymentServiceCall;
        }

        // Execute must return a PaymentServiceCall; anything else throws before handlers are
        // attached.
        if (paymentCall == null)
        {
            throw new Exception("call must be PaymentServiceCall in IapPurchaseSucceededHandler");
        }

        // Both are declared before they are assigned so that each lambda can detach both handlers.
        Action<ATask> serviceCompleteHandler = null;
        Action<ATask> serviceErrorHandler = null;
        serviceCompleteHandler = (ATask task) =>
        {
            var call = task as PaymentServiceCall;
            if (call == null) throw new Exception("call must be PaymentServiceCall in serviceCompleteHandler");

            // On success the stored purchase info for this receipt is removed before the handlers
            // detach.
            PlayerPreferences.RemoveIapInfo(data, Container);
            PlayerPreferences.RemoveIapInfoIOS(data, Container);

            call.OnComplete -= serviceCompleteHandler;
            call.OnCancel -= serviceErrorHandler;
            // Web and Android log a donation with the price in cents, so 4.99 becomes 499; without
            // a productId the price stays 0 and no payment event is sent.
            if (Application.isWebPlayer || Application.platform == RuntimePlatform.Android)
            {
                float price = 0;
                if (!string.IsNullOrEmpty(productId))
                {
                    float? priceP = (Locator.Def.ProductsTable).GetItemCostByProductId(productId);
                    price = priceP.HasValue ? priceP.Value : 0;
                    EventTracker.SendPaymentEvent(price, "USD", 1);
                }

                UserEventLog.LogEvent(UserEventType.donation, data, Mathf.Round(price * 100.0f), productId);
            }
            if (Application.isWebPlayer)
            {
                ProductDefinition fbProduct = (Locator.Def.ProductsTable).GetFbProduct(productId);
                string fEvent = Locator.Def.ProductsTable.GetEventStrProductIAP(fbProduct.TypeId, "payment");
                UserEventLog.LogEvent(UserEventType.Funnel, 1.0f, "Shop", fEvent);
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                try
                {
                    if (!string.IsNullOrEmpty(productId))
                    {
                        var priceP = Locator.Def.ProductsTable.GetItemCostByProductId(productId);
                        var price = priceP.HasValue ? priceP.Value : 0;

                        // Takes the last dot-separated part for the log, so "a.b.gems" gives
                        // "gems"; Split always returns at least one element.
                        string[] productIds = productId.Split('.');
                        string productIdVertica = productIds.Length > 0 ? productIds[productIds.Length - 1] : productId;

                        DebugLogs.D.Log("InApp", "IapPurchaseSucceededHandler.productId=" + productId + ", verticaProductId=" + productIdVertica + ", price=" + price);
                        EventTracker.SendPaymentEvent(price, "USD", 1);

                        UserEventLog.LogEvent(UserEventType.donation, additionalData, Mathf.Round(price * 100.0f), productId);
                    }
                }
                catch (Exception exc)
                {
                    DebugLogs.D.LogError("Common","iAP parse error : " + exc.Message + " productid : " + productId + " trace : " + exc.StackTrace + " data " + data);
                }
            }
        };

        // On cancel the handlers are only detached; the stored purchase info stays in place.
        serviceErrorHandler = (ATask t) =>
        {
            var call = t as PaymentServiceCall;
            if (call == null) throw new Exception("call must be PaymentServiceCall in serviceErrorHandler");

            call.OnComplete -= serviceCompleteHandler;
            call.OnCancel -= serviceErrorHandler;
        };
        paymentCall.OnComplete += serviceCompleteHandler;
        paymentCall.OnCancel += serviceErrorHandler;
    }

    private void CheckUserIdToClipboard()
    {
    }

    public void ReloadApp(ReloadResaon reason, bool resetDlfVisitId = true, params string[] additionaVerticaData)
    {
        // A reason without the attribute already throws inside GetMessageByEnum; this check
        // catches an attribute whose message is null.
        string reasonMessage = MessageAttribute.GetMessageByEnum(reason);
        if(reasonMessage == null)
        {
            throw new ArgumentException("must have reason for reload");
        }

        // Extra strings are appended with dots, so message "m" with "a" and "b" gives "m. a.b.".
        if (additionaVerticaData != null && additionaVerticaData.Any())
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(reasonMessage); sb.Append(". ");
            foreach (var data in additionaVerticaData)
            {
                sb.Append(data);
                sb.Append(".");
            }
            reasonMessage = sb.ToString();
        }

        UserEventLog.LogEvent(UserEventType.ReloadApp, reasonMessage, null, "reload");
        DebugLogs.D.Log("Loading", "ReloadApp, reason: " + reasonMessage);
        ReloadApp(resetDlfVisitId);
    }

    private void ReloadApp(bool resetDlfVisitId = true)
    {
        // OnReloadApp fires before the visit and social state are reset and before the switch to
        // Main.
        if (OnReloadApp != null)
        {
            OnReloadApp(this, EventArgs.Empty);
        }

		// Without the visit the player's own map loads: the map owner (a visited or refused one) is dropped too.
		if (resetDlfVisitId)
		{
			Locator.VisitUserHybridId = UserId.Empty;
			Use<ISocialManager>().Reset();
		}

        var scenesController = Use<IScenesController>();
        // A missing scenes controller logs the stack trace and throws instead of reloading.
        if (scenesController == null)
        {
            DebugLogs.D.Log("CHECK", Environment.StackTrace);
            throw new Exception("IScenesController is null. Please check!");
        }

        scenesController.SwitchSceneTo(GameScene.Main);
    }
    public void SwitchGameMode(GameScene mode, EventOnBattleSceneStart? state = null)
    {
        // The battle window type is set only when given, and before the scene switch.
        if (state != null)
        {
            Use<IGameStateService>().OpenBattleSceneWindowType = state.Value;
        }

        Use<IScenesController>().SwitchSceneTo(mode); 
    }

    /// <summary>
    /// Seconds left until the next metrics send; Update counts it down only while
    /// PerformanceStatSender is set.
    /// </summary>
    private float _timeLeft;
}
