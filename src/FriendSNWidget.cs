// FriendSNWidget: a friend's name and social-network photo in a friend row, with the row's frame.
using System;
using UnityEngine;

public class FriendSNWidget : MonoBehaviour, IDisposable
{
    [SerializeField] private UILabel mNameLabel;
    [SerializeField] private TextureLoaderMediator mPhoto;
    [SerializeField] public UITexture UserAvatar;
    [SerializeField] public UIWidget Frame;

    private FriendVO mFriend;

    public void SetUserInfo(FriendVO friend)
    {
        mFriend = friend;
        UserInfo user = friend.UserInfo;
        mNameLabel.text = user == null ? string.Empty : user.UserName;
        if (user != null && !string.IsNullOrEmpty(user.PhotoUrl))
            mPhoto.LoadTextureFromUrl(user.PhotoUrl);
    }

    /// <summary>Shows a texture the friends list has already loaded.</summary>
    public void SetAvatar(Texture texture)
    {
        UserAvatar.mainTexture = texture;
    }

    public void UninitAvatar()
    {
        UserAvatar.mainTexture = null;
    }

    public void Dispose()
    {
        mFriend = null;
        mNameLabel.text = string.Empty;
        UninitAvatar();
    }
}
