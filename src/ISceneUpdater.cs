/*
 * Scene and app lifecycle contract: current and previous scene, game mode switching, app reload
 * with a reason, error dialogs and game data reload, log handler registration and an in-app
 * purchase success handler. OnReloadApp is the event for reload listeners.
 */
using Assets.Scripts.Common.Services;
using System;

public interface ISceneUpdater : IServiceBase, IViewService {

    bool SkipAuthentication { get; set; }
    bool mReloading { get; set; }
    bool ReloadOnNextUpdate { get; }
    GameScene CurrentScene { get; }
    GameScene PreviousScene { get; }

    PerformanceStatSender PerformanceStatSender { get; set; }

    event EventHandler OnReloadApp;

    void OnApplicationQuit();

    /// <summary>
    /// The enum overload takes extra strings after the flag; resetDlfVisitId defaults to true in
    /// both overloads.
    /// </summary>
    void ReloadApp(ReloadResaon reason, bool resetDlfVisitId = true, params string[] additionaVerticaData);
    void ReloadApp(string reason, bool resetDlfVisitId = true);

    void SwitchGameMode(GameScene mode, EventOnBattleSceneStart? state = null);

    void GameDataLoaderOnReload(string message);

    void ShowErrorDialog(string text, string title, ServerError errorCode, Action onOkPressedAction);

    void RegisterLogHandler();

    void ErrorDialogOkPressedHandler();

    void IapPurchaseSucceededHandler(string data, string transactionId, string productId, string additionalData);

    /// <summary>
    /// title defaults to null and errorCode to SERVER_REQUEST_FAILED.
    /// </summary>
    void GameDataReload(string text, string title = null, ServerError errorCode = ServerError.SERVER_REQUEST_FAILED);
}
