// Send-gifts dialog: one button per friend in the game; a pick opens the gift selection for that friend and sends the chosen gift.
using UnityEngine;

public class DialogGiftsMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private UIButton mFriendButtonTemplate;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
        // The template stays hidden. Only its clones are switched on.
        NGUITools.SetActive(mFriendButtonTemplate.gameObject, false);
        // Friends come from the social user service. The player model supplies their friend info.
        foreach (UserInfo info in _container.Use<ISocialUser>().Friends.Values)
        {
            FriendVO friend = new FriendVO { Type = FriendType.SendGift, UserInfo = info, FriendInfo = mDataCenter.PlayerModel.GetFriendInfo(info.UserId), PlayerModel = mDataCenter.PlayerModel };
            // A friend with no FriendInfo in the player model gets no button.
            if (friend.FriendInfo == null)
                continue;
            GameObject item = NGUITools.AddChild(mGrid.gameObject, mFriendButtonTemplate.gameObject);
            // Each button is named after the friend's HybridId.
            item.name = info.UserId.HybridId;
            NGUITools.SetActive(item, true);
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = info.UserName;
            // friend is declared inside the loop, so each button's lambda sends to its own friend.
            EventDelegate.Add(item.GetComponent<UIButton>().onClick, () => SelectGift(friend));
        }
        mGrid.Reposition();
    }

    private void SelectGift(FriendVO friend)
    {
        // The gift dialog calls back with the chosen gift and the forReal flag. The gift is sent,
        // and this dialog closes only when no further gift can be sent, so more friends can be
        // picked while gifts remain.
        GuiManager.I.ShowDialog<DialogSelectGiftMediator>().Init((gift, forReal) =>
        {
            SharedLogicCommands.SendGift(friend.UserInfo.UserId, gift.GiftId, _container, forReal);
            if (!Locator.Def.GiftsDefinition.CanSendGift())
                Close();
        }, friend, Locale.Instance.GetString("send_gifts_1"), false);
    }
}
