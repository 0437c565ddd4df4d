// The game's kind of friends-list row: a friend, an invite, a random island, or a gift/wish target.
public enum FriendType
{
	Friend,
	InviteIsland,
	InviteAll,
	SendGift,
	WishGift
}
