/*
 * Shows one friend entry in a carousel through six state sub-components, picking one by
 * FriendVO.Type and sending button clicks out through public Action fields. SetItem must run
 * before most other members: it builds _states, maps the button events, feeds the view model and
 * switches state. Clear unmaps the events, runs any pending invite unlock and uninitialises the
 * avatar widgets. Avatars arrive through SetAvatar and go to the widgets of either the
 * playing-friend states or the invite state. Gifts and wishes go through selection dialogs whose
 * callbacks send via SharedLogicCommands or the view model. Drop-down results pick wish, gift or
 * guild info.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Linq.Expressions;
using Garsatia.Gui;
using Garsatia.Core.Config;
using Common.Models;


[PlatformSpecificView(RunPlatform.All, typeof(FriendItemMediator), "FriendItem")]

public class FriendItemMediator : View<FriendItemViewModel>, ICarouselItem<FriendVO>, IAvatarCarouselItem, IDropDownButtonScenarioAcceptor
{
    #region Sub Components

    [SerializeField]
    FriendState Friend;

    [SerializeField]
    InviteFriendState InviteFriend;

    [SerializeField]
    InviteAllState InviteAll;

    [SerializeField]
    RandomIslandState InviteIsland;

    [SerializeField]
    GiftFriendState SelectGiftState;

    [SerializeField]
    WishGiftFriendState WishState;

    [SerializeField]
    GuildEmblemSpriteMediator Emblem;

    [SerializeField]
    UILabel GuildNameLabel;

    #endregion // Sub Components

    #region Events

    public Action<FriendVO> onSendGift;
    public Action<FriendVO> onVisitFriend;
    public Action<FriendVO> onInviteFriend;
    public Action<FriendVO> onInviteAll;
    public Action<FriendVO> onInviteRundomIsland;
    public Action<FriendVO> onSendGiftToThisFriend;
    public Action<FriendVO> onSendGiftByWish;

    #endregion // Events

    #region State

    /// <summary>
    /// Null until SetItem runs; Clear and OnDispose both allow for that.
    /// </summary>
    List<MonoBehaviour> _states;
    FriendVO _friend;
    /// <summary>
    /// Holds the action returned by NGUIHelper.LockButton; Clear invokes it once and then drops it.
    /// </summary>
    Action _inviteUnlockAction;

    /// <summary>
    /// Set by SwitchState. IsBlocked and UpdateItem read it, so they need SetItem to have run
    /// first.
    /// </summary>
    GameObject _currentState;

    public FriendVO FriendVO
    {
        get { return _friend; }
    }

    #endregion // State

    #region Mediator

    /// <summary>
    /// Clear runs before the states are disposed, so the avatar uninit still reaches live widgets.
    /// The event fields are then nulled to drop subscribers.
    /// </summary>
    protected override void OnDispose()
    {
        base.OnDispose();
        Clear();
        foreach (var state in _states ?? new List<MonoBehaviour>())
        {
            var disposable = state as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        
        onInviteAll = null;
        onInviteFriend = null;
        onInviteRundomIsland = null;
        onSendGift = null;
        onVisitFriend = null;
        onSendGiftToThisFriend = null;
        onSendGiftByWish = null;
    } // * Dispose Mediator Components

    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    #endregion // Mediator

    #region Bindings

    Guilds.Models.Emblem GuildEmblem
    {
        get { return Emblem.ViewModel.Emblem; }
        set { Emblem.ViewModel.Emblem = value; }
    }

    string GuildName
    {
        get { return GuildNameLabel.text; }
        set { GuildNameLabel.text = value; }
    }

    /// <summary>
    /// The getter reads only the emblem's active flag; the setter toggles both the emblem and the
    /// name label.
    /// </summary>
    bool GuildInfoAvailable
    {
        get { return Emblem.gameObject.activeSelf; }
        set
        {
            NGUITools.SetActive(Emblem.gameObject, value);
            NGUITools.SetActive(GuildNameLabel.gameObject, value);
        }
    }

    protected override void PrepareBindings()
    {
        this.Bind<bool>(() => GuildInfoAvailable, vm => vm.GuildInfoAvailable);
        this.Bind<Guilds.Models.Emblem>(() => GuildEmblem, vm => vm.GuildEmblem);
        this.Bind<string>(() => GuildName, vm => vm.GuildName);
    }

    #endregion // Bindings

    public void SetItem(FriendVO item, bool isOptimizationCall = false)
    {
        // Unmapping first keeps a reused item from stacking click handlers across repeated SetItem
        // calls.
        Events.UnmapAll();

        _friend = item;  

        _states = new List<MonoBehaviour>{
            Friend,
            InviteAll,
            InviteFriend,
            InviteIsland,
            SelectGiftState,
            WishState,
        };

        Events.Map(InviteFriend.InviteButton.onClick, InviteFriendHandler);
        Events.Map(InviteAll.InviteFriendsButton.onClick, InviteAllFriendsHandler);
        Events.Map(InviteIsland.InviteRandomIslandButton.onClick, InviteRandomIslandHandler);
        Events.Map(SelectGiftState.GiftButton.onClick, SendGiftToThisFriendHandler);
        Events.Map(WishState.GiftButton.onClick, SendWishedGiftHandler);

        // Must come before the switch, which reads the view model's authentication flags,
        // SocialCode and InviteAlloced.
        ViewModel.SetItem(item);

        switch (_friend.Type)
        {
            case FriendType.InviteIsland:
                SwitchState(InviteIsland);
                break;
        
            case FriendType.InviteAll:
                SwitchState(InviteAll);
                // On Android, invite-all is disabled when the player is signed in to neither
                // Facebook nor Game Center.
                if(Use<IConfig>().PlatformId == RunPlatform.Android && !ViewModel.AuthenticatedInFacebook && !ViewModel.AuthenticatedInGameCenter)
                {
                    NGUIHelper.ButtonEnable (InviteAll.InviteFriendsButton, false);
                }
                break;

            case FriendType.Friend:
                // Any value other than true shows the invite state instead of the playing-friend
                // state.
                if(FriendVO.UserInfo.IsPlayingGame == true)
                {
                    SwitchState(Friend).Init(_friend);
                }
                else
                {
                    SwitchState(InviteFriend).Init(_friend);
                    // The invite button is locked when, on Android with the GGS network, the
                    // Google Play service reports this friend as already invited, or when the view
                    // model's InviteAlloced returns true.
                    if(Use<IConfig>().PlatformId == RunPlatform.Android && ViewModel.SocialCode == SocialNetwork.GGS)
                    {
                        if(Garsatia.SocialManagement.GpgService.IsFriendInvited(_friend.UserInfo.UserId.HybridId))
                        {
                            _inviteUnlockAction = NGUIHelper.LockButton(InviteFriend.InviteButton);
                        }
                    }

                    if(ViewModel.InviteAlloced(_friend))
                    {
                        _inviteUnlockAction = NGUIHelper.LockButton(InviteFriend.InviteButton);
                    }
                }
                break;

            case FriendType.SendGift:
                SwitchState(SelectGiftState).Init(_friend);
                break;
        
            case FriendType.WishGift:
                SwitchState(WishState).Init(_friend);
                break;

            default:
                // Reached after events are mapped and the view model is set, so those stay in
                // place when it throws.
                throw new Exception(string.Format("Undefined FriendType: \"{0}\"", _friend.Type));
        }
    }

    public void UpdateUserInfo()
    {
        Friend.UpdateUserInfo();    
    }
    
    /// <summary>
    /// Only the wish state can report being blocked; any other current state gives false.
    /// </summary>
    public bool IsBlocked()
    {
        WishGiftFriendState wishGiftFriendState = _currentState.GetComponent<WishGiftFriendState>();
        if (wishGiftFriendState != null)
        {
            return wishGiftFriendState.isBlocked();
        }
        return false;
    }

    public void Clear()
    {
        Events.UnmapAll();

        if (_states == null)
        {
            return;
        }

        if (_inviteUnlockAction != null)
        {
            _inviteUnlockAction();
            _inviteUnlockAction = null;
        }

        // The forced path uninitialises the avatar widgets rather than assigning a null texture.
        SetAvatar(null, true);
    }

    public bool IsVisible(Bounds inBounds, Transform relativeTo)
    {
        // Always tests the Friend state's avatar bounds, whichever state is active.
        return Friend.FriendWidget.UserAvatar.CalculateBounds(relativeTo).Intersects(inBounds);    
    }

    public UserInfo UserInfo
    {
        get { return FriendVO.UserInfo; }
    }
    
    /// <summary>
    /// The branch on IsPlayingGame matches the state choice in SetItem. With forceUninit, the
    /// friend and gift widgets are uninitialised while the wish widget is given tex, which is null
    /// when called from Clear.
    /// </summary>
    public void SetAvatar(Texture tex, bool forceUninit = false)
    {
        if(_friend == null || _friend.UserInfo == null)
        {
            return;
        }
        if(_friend.UserInfo.IsPlayingGame == true)
        {
            if(Friend.FriendWidget == null)
            {
                return;
            }
            if(forceUninit)
            {
                Friend.FriendWidget.UninitAvatar();
                SelectGiftState.FriendWidget.UninitAvatar();
                WishState.FriendAvatarWidget.SetAvatar(tex);
            }
            else
            {
                Friend.FriendWidget.SetAvatar(tex);
                SelectGiftState.FriendWidget.SetAvatar(tex);
                WishState.FriendAvatarWidget.SetAvatar(tex);
            }
        }
        else
        {
            if(InviteFriend.FriendWidget == null)
            {
                return;
            }
            if(forceUninit)
            {
               InviteFriend.FriendWidget.UninitAvatar();
            }
            else
            {
                InviteFriend.FriendWidget.SetAvatar(tex);
            }            
        }
    }

    /// <summary>
    /// Deactivates every other state, activates the chosen one, records it and returns it so the
    /// caller can chain Init.
    /// </summary>
    T SwitchState<T>(T state) where T : MonoBehaviour
    {
        foreach (MonoBehaviour mono in _states)
        {
            if (mono != state)
            {
                Disabler.SetActive(mono.gameObject, false);
            }
        }
        Disabler.SetActive(state.gameObject, true);
        _currentState = state.gameObject;
        return state;
    }

    /// <summary>
    /// The gift dialog opens only if CanSendGift allows it with an empty item type. After the null
    /// checks, the substate is reset in every case.
    /// </summary>
    void SendGiftClickHandler()
    {
        if (_friend == null)
        {
            return;
        }   
        if (_friend.FriendInfo == null)
        {
            return;
        }   

        var giftsDef = Locator.Def.GiftsDefinition;
        FriendInfo fr = _friend.FriendInfo;

        if (giftsDef.CanSendGift(string.Empty, fr))
        {
            var giftSelectDialog = GuiManager.I.ShowDialog<DialogSelectGiftMediator>();
            giftSelectDialog.Init(GiftSelectedForSendHandler, _friend, Locale.Instance.GetString("send_gifts_1"), false);
        }

        Friend.ResetSubstateToDefault();
    }

    /// <summary>
    /// Three outcomes: with no wishes left, an OK dialog; if this friend can receive a wish, the
    /// gift picker in wish mode; otherwise a dialog naming the last wished gift and the time until
    /// the next wish.
    /// </summary>
    void SendWishClickHandler()
    {
        if (SharedLogicQuery.Instance.Player.GetWishesLeft() == 0)
        {
            string title = Locale.Instance.GetString("send_wish");
            string text = Locale.Instance.GetString("no_wishes_left");
            var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
            dialog.InitOK(title, text, "close");
            return;
        }
        else if (_friend.FriendInfo.CanSendWish())
        {
            var dialog = GuiManager.I.ShowDialog<DialogSelectGiftMediator>();
            dialog.Init(WishedGiftSelectedCallback, _friend, Locale.Instance.GetString("send_wish_short"), true);
        }
        else
        {
            var gifts = Locator.Def.GiftsDefinition.Gifts;
            GiftsDefinition.Gift gift = gifts[_friend.FriendInfo.LastWishGiftId];
            string timeTillNextWish = ToolHelper.StringifyTime((double)_friend.FriendInfo.TimeTillNextWish());
            string text = string.Format(Locale.Instance.GetString("wish_already_sent_text"), Locale.Instance.GetString(gift.GiftDesc), timeTillNextWish);
            var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
            dialog.InitOK(Locale.Instance.GetString("send_wish"), text, "close");
        }

        Friend.ResetSubstateToDefault();
    }

    /// <summary>
    /// forReal is ignored; the wish is sent through the view model and the substate returns to
    /// default.
    /// </summary>
    void WishedGiftSelectedCallback(GiftsDefinition.Gift giftDef, bool forReal)
    {
        ViewModel.SendWish(_friend.FriendInfo, giftDef);
        Friend.SetSubstate(FriendState.Substate.Default);
    }
    
    void SendGiftFinally(GiftsDefinition.Gift gift, bool forReal)
    {
        SharedLogicCommands.SendGift(_friend.FriendInfo.UserId, gift.GiftId, _container, forReal);
        DisposeWish();
    }

    void DisposeWish()
    {
        WishState.DisposeWish();
        Locator.Player.UpdateSentGifts();
    }

    /// <summary>
    /// Only real-currency sends are checked again against fresh FriendInfo; free sends skip
    /// CanSendGift. A false result stops the caller before it raises its event.
    /// </summary>
    bool SendGift(GiftsDefinition.Gift gift, bool forReal)
    {
        if (forReal)
        {
            var fr = Locator.Player.GetFriendInfo(_friend.UserInfo.UserId);
            if (!Locator.Def.GiftsDefinition.CanSendGift(gift.GiftItemType, fr))
            {
                return false;
            }
        }
        SendGiftFinally(gift, forReal);
        return true;
    }

    /// <summary>
    /// real is false only when both the time check and the definition allow a free gift. For
    /// example, if the timer is ready but the definition forbids a free gift, the gift is sent for
    /// real.
    /// </summary>
    void SendWishedGiftHandler()
    {
        FriendInfo fr = Locator.Player.GetFriendInfo(_friend.UserInfo.UserId);
        bool canSendByTime = fr.CanSendFreeGiftByTime();
        bool canSendFreeFromDef = Locator.Def.GiftsDefinition.CanSendThisGiftFree(WishState.WishedGfit.GiftItemType);
        bool real = !(canSendByTime && canSendFreeFromDef);
        
        if (!SendGift(WishState.WishedGfit, real))
        {
            return;
        }

        if (onSendGiftByWish != null)
        {
            onSendGiftByWish(_friend);
        }

        DisposeWish();
    }

    void OnBuyRealConfirm(bool answer)
    {
        var marketDialog =
            GuiManager.I.ShowDialog<DialogMarketMediatorBase>();
        marketDialog.Init(MarketCategories.Treasures, MarketCategoriesFilters.Reals);
    }

    void GiftSelectedForSendHandler(GiftsDefinition.Gift giftToSend, bool forReal)
    {
        if (!SendGift(giftToSend, forReal))
        {
            return;
        }

        if (onSendGift != null)
        {
            onSendGift(_friend);
        }
    }

    void SendGiftToThisFriendHandler()
    {
        // Invoked without a null check, so onSendGiftToThisFriend must be assigned before this
        // button can be clicked.
        onSendGiftToThisFriend(_friend);
        SelectGiftState.UpdateButtonStatus();
    }

    public void UpdateItem()
    {
        WishGiftFriendState friendWishState = _currentState.GetComponent<WishGiftFriendState>();
        if (friendWishState != null)
        {
            friendWishState.UpdateState();
        }
    }

    void VisitFriendHandler()
    {
        if (onVisitFriend != null)
        {
            onVisitFriend(_friend);
        }

        Friend.ResetSubstateToDefault();
    }

    void InviteFriendHandler()
    {
        if (_friend == null)
        {
            return;
        }   

        // Ignored while invite time remains. Otherwise the button is locked before the invite
        // request goes out.
        if (_friend.UserInfo.InviteTimeRemain(Locator.Player, Locator.Def.CommonDef) > 0)
        {
            return;
        }
        _inviteUnlockAction = NGUIHelper.LockButton(InviteFriend.InviteButton);

        ViewModel.InviteFriend(_friend.UserInfo);

        if (onInviteFriend != null)
        {
            onInviteFriend(_friend);
        }
    }

    void InviteAllFriendsHandler()
    {
        if (onInviteAll != null)
        {
            onInviteAll(_friend);
        }
    }

    void InviteRandomIslandHandler()
    {
        if (onInviteRundomIsland != null)
        {
            onInviteRundomIsland(_friend);
        }
    }

    // Drop down stuff //

    internal void CreateDropDown()
    {
        var guiManager = Use<IGuiManager>();
        var viewModel = ViewModel.CreateDropDownViewModel();
        var dialog = guiManager.CreateView<DropDownGuildsScenario>(null, null, viewModel);
        // Passes this item as the acceptor, so the chosen value comes back through
        // AcceptDropDownResult.
        dialog.Initialize(Friend.FriendWidget.Frame, this, GetInstanceID());
        Use<IScenarioService>().StartScenario(dialog);
    }

    /// <summary>
    /// The substate is reset even when result is null. Ids 0, 1 and 2 open the wish flow, the gift
    /// flow and guild info; any other id does nothing.
    /// </summary>
    public void AcceptDropDownResult(DropDownValue result)
    {
        Friend.SetSubstate(FriendState.Substate.Default);
        if (result == null)
        {
            return;
        }

        switch (result.Id)
        {
            case 0:
                SendWishClickHandler();
                break;
            case 1:
                SendGiftClickHandler();
                break;
            case 2:
                var dialog = Use<IGuiManager>().CreateView<DialogGuildsMediator>();
                dialog.ViewModel.GuildInfo = UserInfo.GuildInfo;
                dialog.ViewModel.ContentCases = DialogGuildsViewModel.EContentCases.InfoOnly;
                break;
        }
    }
}
