/*
 * Holds a UIButton reference, assigned in the Unity inspector, for inviting friends.
 */
using UnityEngine;


public class InviteAllState : MonoBehaviour
{
	[SerializeField]
	public UIButton InviteFriendsButton;
}
