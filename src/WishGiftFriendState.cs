// WishGiftFriendState: the friends-list row state of a friend who wishes a gift from the player.
using System;
using UnityEngine;

public class WishGiftFriendState : MonoBehaviour, IDisposable
{
    [SerializeField]
    public FriendSNWidget FriendAvatarWidget;
    [SerializeField]
    public UIButton GiftButton;
    [SerializeField]
    public UILabel WishLabel;

    private FriendVO mFriend;

    /// <summary>The gift the friend wishes, or null once it is sent or when there is none.</summary>
    public GiftsDefinition.Gift WishedGfit { get; private set; }

    public void Init(FriendVO friend)
    {
        mFriend = friend;
        FriendAvatarWidget.SetUserInfo(friend);
        UpdateState();
    }

    /// <summary>Reads the wish again from the player model.</summary>
    public void UpdateState()
    {
        WishedGfit = null;
        if (mFriend != null)
        {
            foreach (GiftsDefinition.Gift gift in Locator.Def.GiftsDefinition.Gifts.Values)
            {
                if (mFriend.PlayerModel.IsFriendWishesGift(mFriend.UserInfo.UserId, gift.GiftId))
                {
                    WishedGfit = gift;
                    break;
                }
            }
        }
        Show();
    }

    /// <summary>The wish is answered: no gift is left to send from this row.</summary>
    public void DisposeWish()
    {
        WishedGfit = null;
        Show();
    }

    public bool isBlocked()
    {
        return WishedGfit == null;
    }

    private void Show()
    {
        GiftButton.isEnabled = WishedGfit != null;
        WishLabel.text = WishedGfit == null ? string.Empty : Locale.Instance.GetString(WishedGfit.GiftDesc);
    }

    public void Dispose()
    {
        mFriend = null;
        WishedGfit = null;
        FriendAvatarWidget.Dispose();
    }
}
