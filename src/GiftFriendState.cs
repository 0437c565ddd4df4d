// GiftFriendState: the friends-list row state for choosing a friend to send a gift to.
using System;
using UnityEngine;

public class GiftFriendState : MonoBehaviour, IDisposable
{
    [SerializeField]
    public FriendSNWidget FriendWidget;
    [SerializeField]
    public UIButton GiftButton;

    private FriendVO mFriend;

    public void Init(FriendVO friend)
    {
        mFriend = friend;
        FriendWidget.SetUserInfo(friend);
        UpdateButtonStatus();
    }

    /// <summary>The gift button is enabled while a gift may still be sent to this friend.</summary>
    public void UpdateButtonStatus()
    {
        GiftButton.isEnabled = mFriend != null && Locator.Def.GiftsDefinition.CanSendGift(string.Empty, mFriend.FriendInfo);
    }

    public void Dispose()
    {
        mFriend = null;
        FriendWidget.Dispose();
    }
}
