/*
 * View model for one guild entry. It wraps an IGuildInfo and derives display strings, flags and a
 * color from three sources: the guild itself, the player's level from IDataCenter, and the guild's
 * rank from the enclosing GuildsListViewModel. Assigning GuildInfo raises change notifications for
 * the derived values so bound views re-read them. Apart from TopPositionAvailable, which is set
 * from outside, each getter computes its value on every read. CreateDropDownVM builds the menu
 * model for the entry, choosing its screen from TopPositionAvailable.
 */
using System;
using System.Linq;
using Common;
using Common.Models;
using GameData.Models.Map;
using Guilds.Models;

public class GuildInfoVM : ViewModelBase, IEmblemHolder
{
    private const string TopIcon1 = "icon_cup_1";
    private const string TopIcon2 = "icon_cup_2";
    private const string TopIcon3 = "icon_cup_3";

    private IGuildInfo _guildInfo;


    public GuildInfoVM(IServiceContainer container, IViewModelFactory factory) : base(container, factory) { }

    /// <summary>
    /// Map when the rank block is shown, GuildSearch otherwise; the value is passed to the
    /// drop-down model in CreateDropDownVM.
    /// </summary>
    private ScreenName Screen { get { return TopPositionAvailable ? ScreenName.Map : ScreenName.GuildSearch; } }

    public IGuildInfo GuildInfo
    {
        get { return _guildInfo; }
        // Notifies the derived properties so that a view bound to this model refreshes them after
        // a single assignment.
        set
        {
            _guildInfo = value;
            PropertyChanged(() => Name);
            PropertyChanged(() => Level);
            PropertyChanged(() => GuildType);
            PropertyChanged(() => LevelLowText);
            PropertyChanged(() => Friends);
            PropertyChanged(() => Tokens);
            PropertyChanged(() => Members);
            PropertyChanged(() => IsLevelLow);
            PropertyChanged(() => PlaceInTop);
            PropertyChanged(() => TopCupAvailable);
            PropertyChanged(() => CupSpriteName);
            PropertyChanged(() => TypeColor);
            PropertyChanged(() => Emblem);
        }
    }

    public string Name { get { return GuildInfo.Name; } }

    public string Level { get { return GuildInfo.Level.ToString(); } }

    public string GuildType
    {
        get { return Locale.Get(MessageAttribute.GetMessageByEnum(GuildInfo.GuildType)); }
    }

    public string LevelLowText
    {
        get { return Locale.Get("you_need_higher_level", GuildInfo.MinimumEntryLevel); }
    }

    /// <summary>
    /// True when the player's level is below the guild's entry level, e.g. player level 10 against
    /// a minimum of 12.
    /// </summary>
    public bool IsLevelLow
    {
        get { return Use<IDataCenter>().PlayerModel.Level < GuildInfo.MinimumEntryLevel; }
    }

    public string Friends
    {
        get { return GuildInfo.Friends.Count.ToString(); }
    }

    public string Members
    {
        // Reads as count over capacity, e.g. 12 members with MaxMembers 30 gives "12/30".
        get { return GuildInfo.MembersCount + "/" + Use<IDataCenter>().Definitions.GuildOptions.MaxMembers; }
    }

    public string Tokens
    {
        get { return GuildInfo.TokensCount.ToString(); }
    }

    public Emblem Emblem { get { return GuildInfo.Emblem; } }

    public bool TopPositionAvailable { get; set; }

    public string CupSpriteName
    {
        get
        {
            // Places 1 and 2 get their own cups; every other place, including those past 3, falls
            // back to the third cup.
            switch (PlaceInTop)
            {
                case 1:
                    return TopIcon1;
                case 2:
                    return TopIcon2;
                default:
                    return TopIcon3;
            }
        }
    }

    public int PlaceInTop
    {
        // Rank comes from the first GuildsListViewModel among Parents; First throws when there is
        // none, so this model must sit under such a list.
        get { return Parents.OfType<GuildsListViewModel>().First().GetPlaceInTop(_guildInfo); }
    }

    public bool TopCupAvailable
    {
        // Places 1 to 3 show a cup; place 5, for example, gives false and the view shows the
        // numeric label instead.
        get { return PlaceInTop < 4; }
    }

    public bool HaveGuild
    {
        get
        {
            return Use<IDataCenter>().ModelsPool.GetObjects<GuildHouseMapObjectModel>().Any();
        }
    }

    public string TypeColor
    {
        get
        {
            // The low-level color takes precedence over the type color, and a guild type outside
            // the three handled values throws.
            if (IsLevelLow)
                return "ffa79e";
            switch (GuildInfo.GuildType)
            {
                case Guilds.Models.GuildType.Open:
                    return "a4f587";
                case Guilds.Models.GuildType.ByRequest:
                    return "fffc00";
                case Guilds.Models.GuildType.Closed:
                    return "5ca0f9";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public bool FriendsEnabled
    {
        get { return GuildInfo.Friends.Count > 0; }
    }

    public DropDownGuildScenarioViewModel CreateDropDownVM()
    {
        // Initialize runs before GuildInfo is set, and ShowGuildInfo is the only standard button
        // added.
        var result = new DropDownGuildScenarioViewModel(Screen,  _container, _viewModelFactory);
        result.Initialize(null, null, DropDownSide.Right, ArrowAlign.Top);
        result.GuildInfo = GuildInfo;
        result.AddStandartButtons(DropDownGuildScenarioViewModel.StandartButton.ShowGuildInfo);
        return result;
    }
}
