/// <summary>
/// Gives the friends tab content its reward flags and remaining gift total from the player model.
/// Visiting a friend closes all dialogs, clears any pending battle-scene window and switches to
/// that friend's room. CreatePlayerInfo pairs a user with its stored friend info in a FriendVO
/// whose substate starts at Default.
/// </summary>
public class TabContentViewModel : ViewModelBase
{
    public TabContentViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory) { }

    public bool HasFirstTimeGameCenterReward { get { return Use<IDataCenter>().PlayerModel.HasFirstTimeGameCenterReward; } }
    public bool HasFirstTimeFacebookReward { get { return Use<IDataCenter>().PlayerModel.HasFirstTimeFacebookReward; } }

    public decimal TotalGiftsRemain { get { return Use<IDataCenter>().PlayerModel.TotalGiftsRemaining; } }

    public void VisitFriendHandler(Guilds.Models.UserId hybridId)
    {
        Use<IGuiManager>().Dialog.CloseAll(true);
        IGameStateService gamestateService = Use<IGameStateService>();
        // Resetting this before the switch keeps the new room from opening a battle-scene window
        // left over from an earlier request.
        gamestateService.OpenBattleSceneWindowType = EventOnBattleSceneStart.NONE;
        Use<ISwitchRoomController>().SwitchRoom(hybridId);
    }

    public FriendVO CreatePlayerInfo(UserInfo info, FriendType friendMode)
    {
        var model = Use<IDataCenter>().PlayerModel;
        return new FriendVO
        {
            Type = friendMode,
            UserInfo = info,
            FriendInfo = model.GetFriendInfo(info.UserId),
            PlayerModel = model,
            Substate = FriendState.Substate.Default
        };
    }
}
