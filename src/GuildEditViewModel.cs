/*
 * Holds the editable settings of a guild (description, type and minimum entry level) for both
 * creating a new guild and changing the current one. It watches the data center's CurrentGuild.
 * When a guild is present, the fields follow that guild and the mode is Change; without one they
 * fall back to defaults and the mode is Create. CreateGuild and ChangeGuild package the fields
 * into argument objects for the shared guild commands. Child view models reach it through their
 * Parents.
 */
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;
using Parsing;

public class GuildEditViewModel : ViewModelBase, IClearable
{
    private string _description;
    private GuildType _guildType;
    private string _guildTypeDisplayName;
    private int _minimumEntryLevel;
    public enum EditMode { Create, Change }
    /// <summary>
    /// Maps each guild type to a locale key. Setting GuildType looks up this map, so a type missing
    /// from it throws KeyNotFoundException.
    /// </summary>
    readonly Dictionary<GuildType, string> _localeMap = new Dictionary<GuildType, string>
    {
        { GuildType.Open, "guilds_type_open" },
        { GuildType.ByRequest, "guild_type_byrequest" },
        { GuildType.Closed, "guilds_type_closed" },
    };

    public GuildEditViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
        // RefreshGuildInfo fills the fields before the bindings are set. The direct GuildChanged
        // call then handles a guild that already exists at construction.
        RefreshGuildInfo();
        Binder.BindProperty(Use<IDataCenter>().Guild, p => p.CurrentGuild, GuildChanged);
        GuildChanged(null, Use<IDataCenter>().Guild.CurrentGuild);
    }

    public EditMode CurrentEditMode 
    {
        get
        {
            // Casts 1 or 0 using the enum order above, where Create is 0 and Change is 1, so a
            // current guild means Change.
            return (EditMode)(Use<IDataCenter>().Guild.CurrentGuild != null ? 1 : 0);
        }
    }

    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            _description = value;
            PropertyChanged(() => Description);
        }
    }

    public GuildType GuildType
    {
        get
        {
            return _guildType;
        }
        set
        {
            _guildType = value;
            GuildTypeDisplayName = Use<global::ILocale>().GetString(_localeMap[value]);
        }
    }

    public string GuildTypeDisplayName
    {
        get
        {
            return _guildTypeDisplayName;
        }
        set
        {
            _guildTypeDisplayName = value;
            PropertyChanged(() => GuildTypeDisplayName);
        }
    }

    /// <summary>
    /// The upper bound is the player's own level, e.g. level 20 allows 7 to 20, while level 4
    /// narrows the range to 7 to 7.
    /// </summary>
    public int MinimumEntryLevel_MaxValue
    {
        get
        {
            // Never below the lower bound: a player under level 7 would make the clamp below flip
            // between the two bounds, each change coming back through the bound input.
            return System.Math.Max(Use<IDataCenter>().PlayerModel.Level, MinimumEntryLevel_MinValue);
        }
    }

    public int MinimumEntryLevel_MinValue
    {
        get
        {
            return 7;
        }
    }

    public int MinimumEntryLevel
    {
        get
        {
            return _minimumEntryLevel;
        }
        set
        {
            // Clamps into the bound range. At player level 20, 3 becomes 7, 25 becomes 20, and 12
            // stays 12. The change is raised even when the stored value is unchanged.
            if (value < MinimumEntryLevel_MinValue)
                _minimumEntryLevel = MinimumEntryLevel_MinValue;
            else if (value > MinimumEntryLevel_MaxValue)
                _minimumEntryLevel = MinimumEntryLevel_MaxValue;
            else
                _minimumEntryLevel = value;
            PropertyChanged(() => MinimumEntryLevel);
        }
    }

    private void GuildChanged(Guild oldGuild, Guild newGuild)
    {
        if(newGuild != null)
        {
            // Each guild field update goes through the setters, so the type's display name is
            // looked up again and the level is clamped against the current player level.
            Binder.BindProperty(newGuild, p => p.Description, (string o, string newvalue) => Description = newvalue);
            Binder.BindProperty(newGuild, p => p.GuildType, (GuildType o, GuildType newvalue) => GuildType = newvalue);
            Binder.BindProperty(newGuild, p => p.MinimumEntryLevel, (int o, int newvalue) => MinimumEntryLevel = newvalue);
        }
        else
        {
            // Without a guild, the description and type go back to their defaults.
            Description = string.Empty;
            GuildType = GuildType.Open;
            if (oldGuild != null)
                Binder.Release(oldGuild);
        }
        // Raised on every switch so the mediator's panels follow the mode.
        PropertyChanged(() => CurrentEditMode);
    }

    public void Clear()
    {
        // Children clear first, e.g. the emblem icon resets to the current guild's emblem or a
        // default. Then the fields reload from the same source.
        Children.OfType<IClearable>().ToList().ForEach(c => c.Clear());

        var guild = Use<IDataCenter>().Guild.CurrentGuild;
        if (guild == null)
        {
            Description = string.Empty;
            GuildType = GuildType.Open;
            MinimumEntryLevel = MinimumEntryLevel_MinValue;
        }
        else
        {
            Description = guild.Description;
            GuildType = guild.GuildType;
            MinimumEntryLevel = guild.MinimumEntryLevel;
        }
    }

    public void CreateGuild(string name)
    {
        // The emblem comes from the first GuildEmblemIconViewModel child. First throws if there is
        // none.
        var emblemModel = Children.OfType<GuildEmblemIconViewModel>().First();
        Emblem emblem = emblemModel.Emblem;
        var arguments = new GuildCreationArguments
        {
            Name = name,
            Description = Description,
            Emblem = emblem,
            GuildType = GuildType,
            MinimumEntryLevel = MinimumEntryLevel
        };
        Use<IGuildSharedLogicCommands>().CreateGuild(arguments);
    }

    public void RefreshGuildInfo()
    {
        Guild guild = Use<IDataCenter>().Guild.CurrentGuild;
        bool canCreate = guild == null;

        Description = (canCreate ? string.Empty : guild.Description);
        GuildType = (canCreate ? GuildType.Open : guild.GuildType);
        // The default of 1 is below the lower bound, so the setter stores 7.
        MinimumEntryLevel = (canCreate ? 1 : guild.MinimumEntryLevel);

        // The bounds are computed on read, so they are announced separately. The maximum reflects
        // the player's level at this moment.
        PropertyChanged(() => MinimumEntryLevel_MaxValue);
        PropertyChanged(() => MinimumEntryLevel_MinValue);
    }

    public void ChangeGuild()
    {
        var arguments = new GuildChangeArguments
        {
            Description = Description,
            GuildType = GuildType,
            MinimumEntryLevel = MinimumEntryLevel
        };
        // Only description, type and level are sent; name and emblem are not part of a change.
        Use<IGuildSharedLogicCommands>().ChangeGuild(arguments);
    }

    public void SetContentCaseInfo()
    {
        Parents.OfType<DialogGuildsViewModel>().First().ContentCases = DialogGuildsViewModel.EContentCases.Info;
    }

    public void SetContentCaseJoin()
    {
        Parents.OfType<DialogGuildsViewModel>().First().ContentCases = DialogGuildsViewModel.EContentCases.Join;
    }

    #region DropDown
    internal DropDownButtonScenarioViewModel CreateDropDownScenarioViewModel()
    {
        var viewModel = CreateChildViewModel<DropDownButtonScenarioViewModel>();
        List<DropDownValue> itemTypes = new List<DropDownValue>();
        // Ids 0, 1 and 2 are the values the mediator casts back to GuildType. Each entry's locale
        // key comes from _localeMap.
        itemTypes.Add(new DropDownValue(0, _localeMap[GuildType.Open], type: typeof(GuildType)));
        itemTypes.Add(new DropDownValue(1, _localeMap[GuildType.ByRequest], type: typeof(GuildType)));
        itemTypes.Add(new DropDownValue(2, _localeMap[GuildType.Closed], type: typeof(GuildType)));

        // Opens to the right of the button with the arrow centred.
        viewModel.Initialize(itemTypes, side: DropDownSide.Right, align: ArrowAlign.Middle);

        return viewModel;
    }
    #endregion
}
