using System;
using Garsatia.Core;
using Guilds.Models;

/// <summary>
/// Interface for the communication procedures with servers.Has two implementations: one for the local network (p2p)
/// and one for the global game-nets (EGS).
/// </summary>
public interface IGameDataLoader : IViewService, IResettable, IServiceBase
{
    event Action<string> StatusChanged;
    event Action<string> OnReload;
    event Action<bool> OnSendActionsCompleted;
    /// <summary>
    /// force defaults to false; a task is returned so callers can track the save.
    /// </summary>
    ServerLoaderTask SaveGameDataImmidiately(bool force = false);
    void UploadAction(GameAction action);
    
    /// <summary>
    /// Empties the pending batch of uploaded actions.
    /// </summary>
    void ClearBatchStorage();
    bool SwitchRoomInProgress { get; set; }

    GameAction FirstSharedAction { get;}

    ServerLoaderTask Init();
    /// <summary>
    /// Takes a hybrid user id; SwitchRoomInProgress is settable to mark a switch under way.
    /// </summary>
    ServerLoaderTask SwitchRoom(UserId hybridId);
    void UnusedServicesHandler(ATask task);
    void SaveActions();
    void Update();

    event Action onComplete;
    event Action onTimerFail;
}
