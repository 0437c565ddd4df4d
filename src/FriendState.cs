// FriendState: the friends-list row state of a friend who plays; its menu button opens the row's drop-down.
using System;
using UnityEngine;

public class FriendState : MonoBehaviour, IDisposable
{
    public enum Substate
    {
        Default,
        Menu
    }

    [SerializeField]
    public FriendSNWidget FriendWidget;
    [SerializeField]
    public UIButton MenuButton;

    private FriendVO mFriend;

    public void Init(FriendVO friend)
    {
        mFriend = friend;
        FriendWidget.SetUserInfo(friend);
        MenuButton.onClick.Clear();
        EventDelegate.Add(MenuButton.onClick, OpenMenu);
    }

    /// <summary>Shows the user info again after it has changed (name, photo).</summary>
    public void UpdateUserInfo()
    {
        if (mFriend != null)
            FriendWidget.SetUserInfo(mFriend);
    }

    public void SetSubstate(Substate substate)
    {
        if (mFriend != null)
            mFriend.Substate = substate;
    }

    public void ResetSubstateToDefault()
    {
        SetSubstate(Substate.Default);
    }

    /// <summary>The row's drop-down answers the mediator, which sets the substate back to Default.</summary>
    private void OpenMenu()
    {
        SetSubstate(Substate.Menu);
        GetComponentInParent<FriendItemMediator>().CreateDropDown();
    }

    public void Dispose()
    {
        MenuButton.onClick.Clear();
        mFriend = null;
        FriendWidget.Dispose();
    }
}
