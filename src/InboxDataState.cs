/*
 * Kinds of inbox entry: header, button, new player, invite, gift and wish.
 */
using UnityEngine;

public enum InboxDataState {
	Header,
	Button,
	NewPlayer,
	Invite,
	Gift,
	Wish
}
