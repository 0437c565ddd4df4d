// The game's friends-list row data: the kind of row, the user, their gift/wish state with the
// player, and the row's sub-state.
public class FriendVO
{
	public FriendType Type { get; set; }
	public UserInfo UserInfo { get; set; }
	public FriendInfo FriendInfo { get; set; }
	public IPlayerModel PlayerModel { get; set; }
	public FriendState.Substate Substate { get; set; }
}
