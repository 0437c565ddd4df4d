// Gift selection dialog: one button per gift type of the gifts definition; a pick answers the caller with the gift and whether it is paid.
using System;
using UnityEngine;

public class DialogSelectGiftMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UIGrid mGrid;
    [SerializeField] private UIButton mGiftButtonTemplate;
    [SerializeField] private UIButton mCloseButton;

    private Action<GiftsDefinition.Gift, bool> mCallback;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
        NGUITools.SetActive(mGiftButtonTemplate.gameObject, false);
    }

    /// <summary>A wish costs nothing; a gift is paid when it cannot be sent free today.</summary>
    public void Init(Action<GiftsDefinition.Gift, bool> callback, FriendVO friend, string title, bool isWish)
    {
        mCallback = callback;
        mTitleLabel.text = title;
        GiftsDefinition gifts = Locator.Def.GiftsDefinition;
        foreach (GiftsDefinition.Gift gift in gifts.Gifts.Values)
        {
            GiftsDefinition.Gift current = gift;
            bool forReal = !isWish && !gifts.CanSendThisGiftFree(gift.GiftItemType);
            GameObject item = NGUITools.AddChild(mGrid.gameObject, mGiftButtonTemplate.gameObject);
            item.name = gift.GiftId;
            NGUITools.SetActive(item, true);
            UILabel label = item.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = Locale.Instance.GetString(gift.GiftDesc);
            UIButton button = item.GetComponent<UIButton>();
            button.isEnabled = isWish || gifts.CanSendGift(gift.GiftItemType, friend.FriendInfo);
            EventDelegate.Add(button.onClick, () => Select(current, forReal));
        }
        mGrid.Reposition();
    }

    private void Select(GiftsDefinition.Gift gift, bool forReal)
    {
        Close();
        if (mCallback != null)
            mCallback(gift, forReal);
    }
}
