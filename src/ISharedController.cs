/*
 * Links the client to shared game logic. It initializes and signals success or failure through
 * events, dispatches actions by name with parameter dictionaries, answers queries, switches rooms
 * and archipelagos, and receives server-side command outcomes: accepted, conflicted, failed
 * services or failed commands.
 */
using Assets.Scripts.Common.Services;
using Common.Models;
using Guilds.Models;
using System;
using System.Collections.Generic;

public interface ISharedController : IModelService, IResettable, IServiceBase {

    bool Executing { get; }

    bool IsInitialized { get; }

    IContextEventDispatcher ContextEvents { get; }

    bool IsOptionsInitialized { get; }
    /// <summary>
    /// Returns a loader task for the room switch; InitSwitchRoom takes the same hybrid id.
    /// </summary>
    ServerLoaderTask SwitchRoom(UserId hybridId);

    event Action OnSwitchRoomCompleted;
    event Action InitCompleted, InitFailed;

    /// <summary>
    /// isServerCommand defaults to false, and the bool result reports whether the action went
    /// through.
    /// </summary>
    bool OnAction(string name, Dictionary<string, object> _params, bool isServerCommand = false);

    double LastCommandTime { get; }
    event Action<string, Dictionary<string, object>> OnEventProcessingComplete;
    void Init();

    void InitSwitchRoom(UserId hybridId);
    void OnActionAfterBatch(string name, Dictionary<string, object> _params);
    void CreateContextAndEnv();
    event Action OnRecursiveActionCallError;

    /// <summary>The boot runs the coroutines the controller hands it.</summary>
    event Action<System.Collections.IEnumerator> OnRoutineRequest;

    void Uninit();

    AJSValue Query(string name, params object[] args);

    void RemoveListeners();

    void OnSwitchArchipelago();

    void UnconditionalDataSetToState(AJSValue data);

    void SharedCommandConfilicted(string commandName, Dictionary<string, object> commandParams, ErrorCode errorCode);
    void SharedServicesFailed(string commandName, Dictionary<string, object> commandParams, AJSValue failedServices);

    /// <summary>
    /// Checks whether a failed-services value contains only skippable services.
    /// </summary>
    bool OnlySkippableServices(AJSValue failedServices);

    void SharedCommandAccepted(GameAction action);

    double GetServerTimeNow();

    string GetUseServiceCommandName(string serviceId);

    void ServerCommandFailed(string sharedActionName, Dictionary<string, object> sharedActionParams, AJSValue failedServerCommands);
}
