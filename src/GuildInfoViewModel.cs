/*
 * Backs a guild information panel: it holds one IGuildInfo and turns it into display strings,
 * button states and button actions. Whether the shown guild is the player's own (IsMyGuild)
 * decides which path is taken: edit, leave or remove for your own guild; join, request entry or
 * return to search for any other guild. Setting GuildInfo rebinds change listeners through
 * GuildChanged and then calls Invalidate. Invalidate re-raises every derived property, because
 * getters recompute from GuildInfo and IDataCenter on each read. Most display getters return empty
 * values until IsReady is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models;
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;
using Parsing;

public class GuildInfoViewModel : ViewModelBase, IEmblemHolder
{
	private IGuildInfo _guildInfo;

	public GuildInfoViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
		// Starts on the player's current guild. If the player has no guild, this is null, the
		// field stays null and IsReady is false.
		this.GuildInfo = this.CurrentGuild;
	}

	/// <summary>
	/// Unlike most getters here, it does not check IsReady, so it needs a non-null GuildInfo.
	/// </summary>
	public bool GuildIsFull
	{
		get
		{
			return this.GuildInfo.IsFull;
		}
	}

	/// <summary>
	/// A fresh default Emblem is used when no guild is set, so the child view model never gets a
	/// null emblem.
	/// </summary>
	public GuildEmblemSpriteViewModel PrepareEmblemVM()
	{
		GuildEmblemSpriteViewModel guildEmblemSpriteViewModel = this.CreateChildViewModel<GuildEmblemSpriteViewModel>();
		if (this.GuildInfo != null)
		{
			guildEmblemSpriteViewModel.Emblem = this.GuildInfo.Emblem;
		}
		else
		{
			guildEmblemSpriteViewModel.Emblem = new Emblem();
		}
		return guildEmblemSpriteViewModel;
	}

	/// <summary>
	/// For another guild, the button is enabled unless the guild is Closed or the player's level is
	/// too low. For example, a ByRequest guild with minimum level 10 and a player at level 8 gives
	/// false. For your own guild, it is enabled only for the Head or an Elder.
	/// </summary>
	public bool LeftButtonEnabled
	{
		get
		{
			if (!this.IsReady)
			{
				return false;
			}
			if (!this.IsMyGuild)
			{
				return this.GuildInfo.GuildType != Guilds.Models.GuildType.Closed && !this.CantJoinByLevel;
			}
			GuildMember playerGuildMember = this.Use<IDataCenter>().Guild.PlayerGuildMember;
			return playerGuildMember != null && (playerGuildMember.GuildRole == GuildRole.Head || playerGuildMember.GuildRole == GuildRole.Elder);
		}
	}

	public bool IsFull
	{
		get
		{
			return this.GuildInfo.IsFull;
		}
	}

	/// <summary>
	/// Returns locale keys, not localized text. The checks run in order: any guild membership wins
	/// first, then a full guild, then ByRequest. An Open guild with room gives an empty string.
	/// </summary>
	public string JoinText
	{
		get
		{
			if (this.CurrentGuild != null)
			{
				return "leave_your_guild_first_text";
			}
			if (this.IsFull)
			{
				return "guild_is_full_text";
			}
			if (this.GuildInfo.GuildType == Guilds.Models.GuildType.ByRequest)
			{
				return "request_entry_text";
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Needs a DialogGuildsViewModel among Parents, since First throws when there is none. InfoOnly
	/// mode disables the button for any guild.
	/// </summary>
	public bool RightButtonEnabled
	{
		get
		{
			if (!this.IsReady)
			{
				return false;
			}
			if (this.Parents.OfType<DialogGuildsViewModel>().First<DialogGuildsViewModel>().ContentCases == DialogGuildsViewModel.EContentCases.InfoOnly)
			{
				return false;
			}
			if (!this.IsMyGuild)
			{
				return true;
			}
			if (this.CurrentGuild == null)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Both query properties build their arguments from CurrentGuild, so they need the player to be
	/// in a guild.
	/// </summary>
	public ErrorCode CanLeaveGuild
	{
		get
		{
			return this.Use<IGuildSharedLogicQueries>().CanLeaveGuild(this.GetLeavingArguments());
		}
	}

	public ErrorCode CanRemoveGuild
	{
		get
		{
			return this.Use<IGuildSharedLogicQueries>().CanRemoveGuild(this.GetRemovementArguments());
		}
	}

	public IGuildInfo GuildInfo
	{
		get
		{
			return this._guildInfo;
		}
		// The field is assigned before GuildChanged because GuildChanged reads IsMyGuild, which
		// compares against the new value. Invalidate then refreshes everything derived from it.
		set
		{
			this._guildInfo = value;
			this.GuildChanged(null, value);
			this.Invalidate();
			this.PropertyChanged(() => this.GuildInfo);
		}
	}

	/// <summary>
	/// Raises a change for each computed property, because none of them caches a value.
	/// </summary>
	public void Invalidate()
	{
		this.PropertyChanged(() => this.LeftButtonEnabled);
		this.PropertyChanged(() => this.RightButtonEnabled);
		this.PropertyChanged(() => this.Members);
		this.PropertyChanged(() => this.Friends);
		this.PropertyChanged(() => this.Tokens);
		this.PropertyChanged(() => this.GuildType);
		this.PropertyChanged(() => this.Description);
		this.PropertyChanged(() => this.Helps);
		this.PropertyChanged(() => this.Level);
		this.PropertyChanged(() => this.Name);
		this.PropertyChanged(() => this.LeftButtonText);
		this.PropertyChanged(() => this.RightButtonText);
		this.PropertyChanged(() => this.IsReady);
		this.PropertyChanged(() => this.CantJoinByLevel);
		this.PropertyChanged(() => this.MinLevelText);
	}

	public string Level
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.Level.ToString();
		}
	}

	public string Description
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.Description;
		}
	}

	public string Name
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.Name;
		}
	}

	public string GuildType
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return Locale.Get(MessageAttribute.GetMessageByEnum(this.GuildInfo.GuildType));
		}
	}

	/// <summary>
	/// The maximum comes from shared definitions, not from the guild. For example, 12 members with
	/// MaxMembers 30 gives "12/30".
	/// </summary>
	public string Members
	{
		get
		{
			int maxMembers = this.Use<IDataCenter>().Definitions.GuildOptions.MaxMembers;
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.MembersCount + "/" + maxMembers;
		}
	}

	public string Friends
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.Friends.Count.ToString();
		}
	}

	/// <summary>
	/// For your own guild, ids come from the live GuildMembers dictionary. For another guild, they
	/// come from GuildInfo.Members. With no guild, the list is empty.
	/// </summary>
	private List<UserId> MemberIds
	{
		get
		{
			GuildModel guild = this.Use<IDataCenter>().Guild;
			if (!this.IsMyGuild)
			{
				if (this.GuildInfo == null)
				{
					return new List<UserId>();
				}
				return Enumerable.ToList<UserId>(this.GuildInfo.Members);
			}
			else
			{
				return Enumerable.ToList<UserId>(
					from a in guild.CurrentGuild.GuildMembers
					select a.Value.UserId
				);
			}
		}
	}

	public string Tokens
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.TokensCount.ToString();
		}
	}

	public string Helps
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return this.GuildInfo.HelpsCount.ToString();
		}
	}

	public Emblem Emblem
	{
		get
		{
			if (!this.IsReady)
			{
				return new Emblem();
			}
			return this.GuildInfo.Emblem;
		}
	}

	/// <summary>
	/// Releases the bindings held on the player's current guild, then binds the new guild's name,
	/// level, description, type and help count to property notifications. A null guild instead
	/// clears the field without raising notifications.
	/// </summary>
	private void GuildChanged(IGuildInfo oldGuild, IGuildInfo guild)
	{
		IGuildInfo currentGuild = this.CurrentGuild;
		if (currentGuild != null)
		{
			this.Binder.Release(currentGuild);
		}
		if (guild != null)
		{
			if (this.IsMyGuild)
			{
				// The member dictionary is watched only for your own guild. Events whose item is
				// null are skipped.
				Binder.BindDictionary<Guilds.Models.Guild, UserId, GuildMember>(this.CurrentGuild, (Guilds.Models.Guild g) => g.GuildMembers, delegate(DictionaryEvent @event, UserId key, GuildMember item)
				{
					if (item != null)
					{
						this.NotifyMemberChanged(item);
					}
				});
			}
			Binder.BindProperty<IGuildInfo, Guilds.Models.GuildType>(guild, (IGuildInfo p) => p.GuildType, delegate(Guilds.Models.GuildType value, Guilds.Models.GuildType newValue)
			{
				this.PropertyChanged(() => this.GuildType);
			});
			Binder.BindProperty<IGuildInfo, string>(guild, (IGuildInfo p) => p.Description, delegate(string value, string newValue)
			{
				this.PropertyChanged(() => this.Description);
			});
			Binder.BindProperty<IGuildInfo, int>(guild, (IGuildInfo p) => p.HelpsCount, delegate(int value, int newValue)
			{
				this.PropertyChanged(() => this.Helps);
			});
			Binder.BindProperty<IGuildInfo, int>(guild, (IGuildInfo p) => p.Level, delegate(int value, int newValue)
			{
				this.PropertyChanged(() => this.Level);
			});
			Binder.BindProperty<IGuildInfo, string>(guild, (IGuildInfo p) => p.Name, delegate(string value, string newValue)
			{
				this.PropertyChanged(() => this.Name);
			});
			return;
		}
		this._guildInfo = null;
	}

	/// <summary>
	/// A change to the player's own member entry can change role-based buttons, so it triggers a
	/// full Invalidate. Any other member change only refreshes the counts and the right button.
	/// </summary>
	private void NotifyMemberChanged(IBaseGuildMember key)
	{
		if (key.UserId == this.Use<IDataCenter>().Guild.PlayerId)
		{
			this.Invalidate();
		}
		this.PropertyChanged(() => this.RightButtonEnabled);
		this.PropertyChanged(() => this.Members);
		this.PropertyChanged(() => this.Friends);
		this.PropertyChanged(() => this.Tokens);
	}

	/// <summary>
	/// Joins as the player themself, with statistics taken from the shown guild.
	/// </summary>
	private JoinOpenGuildArguments CreateJoinOpenGuildArguments()
	{
		return new JoinOpenGuildArguments
		{
			StatisticsInfo = new StatisticsInfo(this.GuildInfo),
			InvitingGuildId = this.GuildInfo.GuildId,
			IncomerId = this.Use<IDataCenter>().Guild.PlayerId,
			EntryWay = EntryWay.Self
		};
	}

	private EntryRequestArguments CreateEntryRequestArguments()
	{
		return new EntryRequestArguments
		{
			EntryGuildId = this.GuildInfo.GuildId,
			StatisticsInfo = new StatisticsInfo(this.GuildInfo)
		};
	}

	/// <summary>
	/// This is the left button action. For your own guild, it switches the parent dialog to Edit.
	/// Open guilds are joined directly and ByRequest guilds get an entry request. Closed guilds do
	/// nothing, and any other enum value throws.
	/// </summary>
	public void ProcceedEditOrJoin()
	{
		if (!this.IsReady)
		{
			return;
		}
		if (this.IsMyGuild)
		{
			this.Parents.OfType<DialogGuildsViewModel>().First<DialogGuildsViewModel>().ContentCases = DialogGuildsViewModel.EContentCases.Edit;
			return;
		}
		switch (this.GuildInfo.GuildType)
		{
		case Guilds.Models.GuildType.Open:
			this.Use<IGuildSharedLogicCommands>().JoinOpenGuild(this.CreateJoinOpenGuildArguments());
			break;
		case Guilds.Models.GuildType.ByRequest:
			this.Use<IGuildSharedLogicCommands>().RequestEntry(this.CreateEntryRequestArguments());
			break;
		case Guilds.Models.GuildType.Closed:
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	public double RequestCooldownWaitTime
	{
		get
		{
			// The cooldown is read from the player's local guild state, not from the shown guild.
			return this.GuildLocal.EntryRequestCooldown.WaitTime;
		}
	}

	public string RequestCooldownWaitTimeText
	{
		get
		{
			return ToolHelper.StringifyTime(this.RequestCooldownWaitTime, ToolHelper.DIALOG_TIME_SCHEMA, 2, false);
		}
	}

	public GuildLocal GuildLocal
	{
		get
		{
			return this.Use<IDataCenter>().Guild.Local;
		}
	}

	public bool IsMyGuild
	{
		get
		{
			// Compares the underlying GuildId values. It is false when either guild is null.
			return this.CurrentGuild != null && this.GuildInfo != null && this.CurrentGuild.GuildId.Value == this.GuildInfo.GuildId.Value;
		}
	}

	private Guilds.Models.Guild CurrentGuild
	{
		get
		{
			return this.Use<IDataCenter>().Guild.CurrentGuild;
		}
	}

	private GuildHouse GuildHouse
	{
		get
		{
			return this.Use<IDataCenter>().Guild.GuildHouse;
		}
	}

	private GuildMember PlayerGuildMember
	{
		get
		{
			return this.Use<IDataCenter>().Guild.PlayerGuildMember;
		}
	}

	public bool IsReady
	{
		get
		{
			if (this.GuildInfo == null)
			{
				return false;
			}
			// For your own guild, readiness also waits for PlayerGuildMember. Role-based getters
			// such as RightButtonText dereference it.
			if (this.IsMyGuild && this.PlayerGuildMember == null)
			{
				return false;
			}
			return true;
		}
	}

	private int PlayerLevel
	{
		get
		{
			return this.Use<IDataCenter>().PlayerModel.Level;
		}
	}

	/// <summary>
	/// False for your own guild and when no guild is set. For example, a minimum of 10 against
	/// player level 8 gives true.
	/// </summary>
	public bool CantJoinByLevel
	{
		get
		{
			return !this.IsMyGuild && this.GuildInfo != null && this.GuildInfo.MinimumEntryLevel > this.PlayerLevel;
		}
	}

	public string LeftButtonText
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			return Locale.Get(this.IsMyGuild ? "edit_guild" : "join_guild");
		}
	}

	public string RightButtonText
	{
		get
		{
			if (!this.IsReady)
			{
				return string.Empty;
			}
			if (this.IsMyGuild)
			{
				// A Head who is the only member gets "destroy_guild". Everyone else in the guild
				// gets "leave_guild".
				return Locale.Get((this.PlayerGuildMember.GuildRole == GuildRole.Head && this.CurrentGuild.GuildMembers.Count == 1) ? "destroy_guild" : "leave_guild");
			}
			return Locale.Get("back_to_find");
		}
	}

	public bool IsHead
	{
		get
		{
			// Skips IsReady, so it relies on PlayerGuildMember being loaded whenever IsMyGuild is
			// true.
			return this.IsMyGuild && this.Use<IDataCenter>().Guild.PlayerGuildMember.GuildRole == GuildRole.Head;
		}
	}

	/// <summary>
	/// Fullness is checked before guild type, so a full Open guild reports NoPlace without querying
	/// shared logic. Closed guilds give Unknown.
	/// </summary>
	public ErrorCode CanJoin
	{
		get
		{
			if (this.IsFull)
			{
				return ErrorCode.NoPlace;
			}
			if (this.GuildInfo.GuildType == Guilds.Models.GuildType.Open)
			{
				return this.Use<IGuildSharedLogicQueries>().CanJoinOpenGuild(this.CreateJoinOpenGuildArguments());
			}
			if (this.GuildInfo.GuildType == Guilds.Models.GuildType.ByRequest)
			{
				return this.Use<IGuildSharedLogicQueries>().CanRequestEntry(this.CreateEntryRequestArguments());
			}
			return ErrorCode.Unknown;
		}
	}

	public string LeaveConfirmText
	{
		get
		{
			// Removal is tried before leaving, as RightButtonClick does. NotAllowed on removal means
			// the head must pick a successor first.
			if (this.CanRemoveGuild.IsOk())
			{
				return "sure_want_destroy_guild";
			}
			if (this.CanLeaveGuild.IsOk())
			{
				return "sure_want_quit_guild";
			}
			if (this.CanRemoveGuild == ErrorCode.NotAllowed)
			{
				return "first_choose_new_head";
			}
			// When neither action is allowed and removal did not fail with NotAllowed, the text of
			// the combined error is shown.
			return this.CanClickRightButton.Text();
		}
	}

	public ErrorCode CanClickRightButton
	{
		get
		{
			// Combines the leave and removal results through ErrorCode.Or.
			return this.CanLeaveGuild.Or(this.CanRemoveGuild);
		}
	}

	public string MinLevelText
	{
		get
		{
			// The guild's minimum entry level is passed as the format argument of the localized
			// message.
			return (this.GuildInfo != null) ? Locale.Get("you_need_higher_level", new object[]
			{
				this.GuildInfo.MinimumEntryLevel
			}) : string.Empty;
		}
	}

	/// <summary>
	/// For your own guild, removal is tried before leaving. If neither is allowed, nothing is sent.
	/// For another guild, the parent dialog switches to Join.
	/// </summary>
	public void RightButtonClick()
	{
		if (!this.IsReady)
		{
			return;
		}
		if (this.IsMyGuild)
		{
			if (this.CanRemoveGuild.IsOk())
			{
				this.Use<IGuildSharedLogicCommands>().RemoveGuild(this.GetRemovementArguments());
				return;
			}
			if (this.CanLeaveGuild.IsOk())
			{
				this.Use<IGuildSharedLogicCommands>().LeaveGuild(this.GetLeavingArguments());
			}
		}
		else
		{
			this.Parents.OfType<DialogGuildsViewModel>().First<DialogGuildsViewModel>().ContentCases = DialogGuildsViewModel.EContentCases.Join;
		}
	}

	/// <summary>
	/// Both argument builders read CurrentGuild rather than GuildInfo, so they apply only to the
	/// player's own guild.
	/// </summary>
	private GuildLeavingArguments GetLeavingArguments()
	{
		return new GuildLeavingArguments
		{
			GuildId = this.Use<IDataCenter>().Guild.CurrentGuild.GuildId
		};
	}

	private GuildRemovementArguments GetRemovementArguments()
	{
		return new GuildRemovementArguments
		{
			GuildId = this.Use<IDataCenter>().Guild.CurrentGuild.GuildId
		};
	}
}
