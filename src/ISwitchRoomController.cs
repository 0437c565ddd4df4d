/*
 * Declares switching to another user's room by UserId, with events raised when loading starts and
 * when it completes.
 */
using System;
using Guilds.Models;

public interface ISwitchRoomController : IServiceBase {
    event Action onSwitchRoomLoadingStart;

    event Action onSwitchRoomLoadingComplete;

    void SwitchRoom(UserId hybridId);
}
