/*
 * Shows one friend through a FriendSNWidget beside an invite button; disposing it disposes that
 * widget.
 */
using System;
using UnityEngine;


public class InviteFriendState : MonoBehaviour, IDisposable
{
	[SerializeField]
	public FriendSNWidget FriendWidget;
	[SerializeField]
	public UIButton InviteButton;


	public void Init(FriendVO _friend)
	{
		FriendWidget.SetUserInfo(_friend);
	}


	public void Dispose()
	{
		FriendWidget.Dispose();
	}
}
