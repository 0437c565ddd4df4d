// FriendItemViewModel: a friends-list row's data (the friend's guild, the player's sign-in) and its wish, invite and drop-down actions.
using System.Collections.Generic;
using Common.Models;
using Guilds.Models;

public class FriendItemViewModel : ViewModelBase
{
    private FriendVO _item;

    public FriendItemViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public void SetItem(FriendVO item)
    {
        _item = item;
        PropertyChanged(() => GuildInfoAvailable);
        PropertyChanged(() => GuildEmblem);
        PropertyChanged(() => GuildName);
    }

    private IGuildInfo GuildInfo
    {
        get { return _item == null || _item.UserInfo == null ? null : _item.UserInfo.GuildInfo; }
    }

    public bool GuildInfoAvailable { get { return GuildInfo != null; } }
    public Emblem GuildEmblem { get { return GuildInfo == null ? null : GuildInfo.Emblem; } }
    public string GuildName { get { return GuildInfo == null ? string.Empty : GuildInfo.Name; } }

    public bool AuthenticatedInFacebook { get { return Use<ISocialUser>().AuthenticatedInFacebook; } }
    public bool AuthenticatedInGameCenter { get { return Use<ISocialUser>().AuthenticatedInGameCenter; } }
    public SocialNetwork SocialCode { get { return Use<ISocialUser>().SocialCode; } }

    /// <summary>True while the invite cooldown for this friend still runs.</summary>
    public bool InviteAlloced(FriendVO friend)
    {
        return friend.UserInfo.InviteTimeRemain(Use<IDataCenter>().PlayerModel, Locator.Def.CommonDef) > 0;
    }

    /// <summary>Asks the friend for the gift through the shared logic's send_wish command.</summary>
    public void SendWish(FriendInfo friend, GiftsDefinition.Gift gift)
    {
        Use<ISharedController>().OnAction("send_wish", new Dictionary<string, object> { { "friend_id", friend.UserId.HybridId }, { "gift_id", gift.GiftId } });
    }

    /// <summary>Invites the user through the social network that lists them as a friend.</summary>
    public void InviteFriend(UserInfo user)
    {
        ISocialUser social = Use<ISocialUser>();
        foreach (KeyValuePair<SocialLinkId, UserInfo> pair in social.Friends)
        {
            if (pair.Value == user)
            {
                social.InviteFriends(pair.Key, user.UserName);
                return;
            }
        }
    }

    /// <summary>Menu ids as the row reads them: 0 wish, 1 gift, 2 guild info (only when the friend has a guild).</summary>
    internal DropDownGuildScenarioViewModel CreateDropDownViewModel()
    {
        var vm = new DropDownGuildScenarioViewModel(ScreenName.Friends, _container, _viewModelFactory);
        var values = new List<DropDownValue> { new DropDownValue(0, "send_wish_short"), new DropDownValue(1, "send_gifts_1") };
        if (GuildInfoAvailable)
            values.Add(new DropDownValue(2, "show_guild"));
        vm.Initialize(values, null, DropDownSide.Right, ArrowAlign.Top);
        vm.HybridId = _item.UserInfo.UserId;
        vm.UserName = _item.UserInfo.UserName;
        vm.GuildInfo = GuildInfo;
        return vm;
    }
}
