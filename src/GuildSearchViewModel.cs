/*
 * Backs a guild search screen by holding the text input and the filter values (guild type, member
 * count range, minimum entry level, accessible-only flag). It seeds those values from the search
 * option definitions in the data center and turns them into a GuildSearchOptions request for the
 * guild service. After a search it watches the guild house's search-finished flag to refresh
 * ShowEmptyResult. It also creates the child view models for the type drop-down and for the
 * results list, which reads the same guild house results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using static Guilds.Models.GuildHouse;

public class GuildSearchViewModel : ViewModelBase
{
	/// <summary>
	/// Locale keys shared by the drop-down entries and FindTypeName, so both show the same label
	/// for a given type.
	/// </summary>
	internal const string GuildTypeOpenLocale = "guilds_type_open";
	internal const string GuildTypeAnyLocale = "guild_type_any";
	internal const string GuildTypeByRequestLocale = "guild_type_byrequest";




	private FindGuildType _findType;
	private int _minPlayers;
	private int _maxPlayers;
	private int _minLevel;
	private string _inputLabel;
	private GuildsListViewModel _guildListViewModel;



	public GuildSearchViewModel(IServiceContainer container, IViewModelFactory factory)
		: base(container, factory)
	{
		// Defaults come from Defs. Setting them through the properties makes InputLabel and
		// FindType raise their notifications, so the empty label starts with the clear button
		// hidden and the placeholder shown.
		InputLabel = string.Empty;
		MinLevel = Defs.MinimumEntryLevelDefault;
		FindType = Defs.FindType;
		MinPlayers = Defs.MinimumMembersCountDefault;
		MaxPlayers = Defs.MaximumMembersCountDefault;
		OnlyAccesible = Defs.AvailableOnly;
	}




	/// <summary>
	/// Method form of the InputLabel setter, with the same notifications.
	/// </summary>
	public void SetInputLabel(string value)
	{
		InputLabel = value;
	}

	public string InputLabel 
	{
		get
		{
			return _inputLabel;
		}
		set
		{
			// The clear button, submit button and placeholder all derive from the label, so each
			// one is re-announced whenever the label changes.
			_inputLabel = value;
			PropertyChanged(() => InputLabel);
			PropertyChanged(() => ClearButtonVisibility);
			PropertyChanged(() => SubmitButtonEnable);
			PropertyChanged(() => PlaceholderVisibility);
		}
	}




	/// <summary>
	/// Builds a drop-down with three entries in the order Open, ByRequest, Any. Each entry is keyed
	/// by its FindGuildType value cast to int and labelled by its locale key; None is not offered.
	/// </summary>
	internal DropDownButtonScenarioViewModel CreateDropDownScenarioViewModel()
	{
		var vm = CreateChildViewModel<DropDownButtonScenarioViewModel>();
		var vals = new List<DropDownValue>();
		vals.Add(new DropDownValue((int)FindGuildType.Open, GuildTypeOpenLocale, ColoredButton.ButtonColors.GREEN, typeof(FindGuildType)));
		vals.Add(new DropDownValue((int)FindGuildType.ByRequest, GuildTypeByRequestLocale, ColoredButton.ButtonColors.GREEN, typeof(FindGuildType)));
		vals.Add(new DropDownValue((int)FindGuildType.Any, GuildTypeAnyLocale, ColoredButton.ButtonColors.GREEN, typeof(FindGuildType)));
		vm.Initialize(vals, null, DropDownSide.Right, ArrowAlign.Top);
		return vm;
	}

	public bool ClearButtonVisibility
	{
		get
		{
			return !string.IsNullOrEmpty(InputLabel);
		}
	}

	public bool SubmitButtonEnable
	{
		get
		{
			return InputLabel.Length >= 0;
		}
	}
	public FindGuildType FindType
	{
		get
		{
			return _findType;
		}
		set
		{
			_findType = value;
			PropertyChanged(() => FindType);
			PropertyChanged(() => FindTypeName);
		}
	}

	public string FindTypeName
	{
		get
		{
			// None has no locale key and shows a dash; a value outside the enum throws.
			switch (_findType)
			{
				case FindGuildType.Any:
					return Use<ILocale>().GetString(GuildTypeAnyLocale);
				case FindGuildType.Open:
					return Use<ILocale>().GetString(GuildTypeOpenLocale);
				case FindGuildType.ByRequest:
					return Use<ILocale>().GetString(GuildTypeByRequestLocale);
				case FindGuildType.None:
					return "-";


				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}


	/// <summary>
	/// Read through the data center on every access rather than cached, so the borders and defaults
	/// reflect the current definitions.
	/// </summary>
	private GuildSearchOptionsDefinition Defs
	{
		get
		{
			return Use<IDataCenter>().Definitions.GuildSearchOptions;
		}
	}

	public int MinPlayersMinBorder
	{
		get
		{
			return Defs.MinimumMembersCountMin;
		}
	}
	public int MinPlayersMaxBorder
	{
		get
		{
			return Defs.MinimumMembersCountMax;
		}
	}
	public int MaxPlayersMinBorder
	{
		get
		{
			return Defs.MaximumMembersCountMin;
		}
	}
	public int MaxPlayersMaxBorder
	{
		get
		{
			return Defs.MaximumMembersCountMax;
		}
	}
	public int MinEntryLvlMinBorder
	{
		get
		{
			return Defs.MinimumEntryLevelMin;
		}
	}
	public bool PlaceholderVisibility
	{
		get
		{
			// Shown exactly when the clear button is hidden, that is when the label is null or
			// empty.
			return !ClearButtonVisibility;
		}
	}
	/// <summary>
	/// MinPlayers, MaxPlayers and MinLevel store their value without raising change notifications;
	/// they are only read when Search(string) builds the options.
	/// </summary>
	public int MinPlayers
	{
		get
		{
			return _minPlayers;
		}
		set
		{
			_minPlayers = value;
		}
	}
	public int MaxPlayers
	{
		get
		{
			return _maxPlayers;
		}
		set
		{
			_maxPlayers = value;
		}
	}
	public int MinLevel
	{
		get
		{
			return _minLevel;
		}
		set
		{
			_minLevel = value;
		}
	}
	public bool ShowEmptyResult
	{
		get
		{
			// True only when the finished flag is set and the result set holds nothing; while the
			// flag is false this is false whatever the results hold.
			return  Use<IDataCenter>().Guild.GuildHouse.GuildSearchFinished &&
				!Use<IDataCenter>().Guild.GuildHouse.GuildSearchResults.Any();
		}
	}
	public int GuildLevelAvailable
	{
		get
		{
			var availableLvl = Use<IDataCenter>().Definitions.Defs.OfType<GuildHouseDefinition>().First().Restrictions.MinAvailableLevel;
			// Falls back to 7 when the first GuildHouseDefinition leaves MinAvailableLevel unset;
			// First throws if there is no such definition at all.
			return availableLvl != null ? availableLvl.Value : 7;
		}
	}

	public int MaxMembersInGuild
	{
		get
		{
			return Use<IDataCenter>().Definitions.GuildOptions.MaxMembers;
		}
	}
	public bool OnlyAccesible
	{
		get;
		set;
	}
	public int PlayerLevel
	{
		get
		{
			return Use<IDataCenter>().PlayerModel.Level;
		}
	}





	public void Search(string input, GuildSearchOptions options)
	{
		// Sends the request, then binds to GuildSearchFinished so that each change of that flag
		// re-announces ShowEmptyResult.
		Use<IGuildService>().SearchGuild(input, options);

		Binder.BindProperty
		(
			Use<IDataCenter>().Guild.GuildHouse,
			g => g.GuildSearchFinished, 
			(o,n) => PropertyChanged(()=> ShowEmptyResult)
		);
	}
	public void Search(string input)
	{
		// Copies the stored filters into new options and expands FindType into guild types: Any
		// yields [ByRequest, Open], Open and None both yield [Open], and ByRequest yields
		// [ByRequest].
		GuildSearchOptions options = new GuildSearchOptions();
		options.MaxMembersCount = MaxPlayers;
		options.MinMembersCount = MinPlayers;
		options.MinLevelToJoin = MinLevel;
		options.OnlyAccessible = OnlyAccesible;
		options.GuildTypes = new List<GuildType>();
		switch (FindType)
		{
			case FindGuildType.Any:
				options.GuildTypes.Add(GuildType.ByRequest);
				options.GuildTypes.Add(GuildType.Open);
				break;
			case FindGuildType.Open:
				options.GuildTypes.Add(GuildType.Open);
				break;
			case FindGuildType.ByRequest:
				options.GuildTypes.Add(GuildType.ByRequest);
				break;
			case FindGuildType.None:
				options.GuildTypes.Add(GuildType.Open);
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		Search(input, options);
	}
	public void Search()
	{
		// Uses an empty input and GuildSearchOptions.Default, ignoring the filters held on this
		// view model.
		Search(string.Empty, GuildSearchOptions.Default);
	}





	internal GuildsListViewModel CreateGuildsListViewmodel()
	{
		// The list registers this view model as a parent and is pointed at the guild house search
		// results, so it refills when a search finishes; the instance is also kept in a field.
		this._guildListViewModel = CreateChildViewModel<GuildsListViewModel>();
		this._guildListViewModel.Parents.Add(this);
		this._guildListViewModel.SetGuildsSource();
		return this._guildListViewModel;
	}


}
