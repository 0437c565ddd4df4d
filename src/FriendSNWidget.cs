// Stand-in for the game's FriendSNWidget: a friend's name and social-network photo in a friend row.
using System;
using UnityEngine;

public class FriendSNWidget : MonoBehaviour, IDisposable
{
    [SerializeField] private UILabel mNameLabel;
    [SerializeField] private TextureLoaderMediator mPhoto;

    private FriendVO mFriend;

    public void SetUserInfo(FriendVO friend)
    {
        mFriend = friend;
        UserInfo user = friend.UserInfo;
        mNameLabel.text = user == null ? string.Empty : user.UserName;
        if (user != null && !string.IsNullOrEmpty(user.PhotoUrl))
            mPhoto.LoadTextureFromUrl(user.PhotoUrl);
    }

    public void Dispose()
    {
        mFriend = null;
        mNameLabel.text = string.Empty;
    }
}
