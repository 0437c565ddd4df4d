/*
 * Presents one guild member row. It derives display strings, the avatar, the role colour and the
 * mute state from a MemberData, and it builds that member's drop-down of actions. Setting Mem is
 * the entry point: it swaps the bindings to the member's guild record and avatar loader, then
 * raises change notifications for every derived property so views read them again. Mute state is
 * watched from the constructor. Action methods pass argument objects built from the member's user
 * id to the guild shared-logic commands.
 */
using UnityEngine;


using Guilds.Models;
using Common.Models;
using System.Linq;
using Guilds.SharedLogic;
using Guilds.Models.Services;

public class GuildMemberViewModel : ViewModelBase
{
	private MemberData _mem;
	private DelayedLoadable<UserInfo, Texture> _avatar;

	public GuildMemberViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
		// This binding is made once for the view model's lifetime. Any change to the Muted
		// dictionary raises MuteEnabled again, whichever user the change concerns.
		Binder.BindDictionary(this.Use<IDataCenter>().Guild.Local.BlackList, m => m.Muted, (e, k, i) =>
		{
			PropertyChanged(() => MuteEnabled);
		});
	}

	#region ViewModel interface

	public MemberData Mem
	{
		get { return _mem; }
		set
		{
			// Releases the binding on the previous member's guild record before replacing it, so
			// role and help changes from the old member no longer reach this row.
			if (_mem != null && _mem.GuildMember != null) Binder.Release(_mem.GuildMember);
			_mem = value;

			if (_avatar != null) Binder.Release(_avatar);
			// The setter expects a non-null value whose UserInfo is set, because _mem.UserInfo is
			// read here without a check.
			_avatar = this.Use<IInfoLoadingService>().GetAvatarFromCacheOrDownload(_mem.UserInfo);
			// Notifies at once when the cached avatar is already loaded. A texture that arrives
			// later is reported through the Item binding below.
			if (_avatar.Loaded)
				PropertyChanged(() => Avatar);
			Binder.BindProperty(_avatar, a => a.Item, (oldValue, newValue) =>
			{
				PropertyChanged(() => Avatar);
			});

			PropertyChanged(() => Mem);
			PropertyChanged(() => Helps);
			PropertyChanged(() => Order);
			PropertyChanged(() => Role);
			PropertyChanged(() => Name);
			PropertyChanged(() => Level);
			PropertyChanged(() => Tokens);
			PropertyChanged(() => OptionsEnabled);
			PropertyChanged(() => ScrollBgColor);
			PropertyChanged(() => MuteEnabled);
			PropertyChanged(() => SocialAvailable);
			PropertyChanged(() => SocialSpriteName);

			// The list view model sets GuildMember only for the player's own guild, so rows of
			// other guilds get no role or help bindings.
			if (_mem.GuildMember == null) return;
			Binder.BindProperty(_mem.GuildMember, m => m.GuildRole, (oldValue, newValue) =>
			{
				// The parent's Data sorts by role first, so a role change asks the parent to
				// rebuild the whole list rather than refreshing only this row.
				if (oldValue != newValue) this.FindParent<GuildMembersListViewModel>().Update();
			});
			Binder.BindProperty(_mem.GuildMember, m => m.HelpsCount, (oldValue, newValue) => { PropertyChanged(() => Helps); });
		}
	}

	public string Name
	{
		get { return (_mem == null) ? string.Empty : _mem.UserInfo.UserName; }
	}

	public Texture Avatar
	{
		get { return (_avatar == null) ? null : _avatar.Item; }
	}

	public string Level
	{
		get { return (_mem == null) ? string.Empty : _mem.UserInfo.Level.ToString("D"); }
	}

	public string Helps
	{
		get { return (_mem == null) ? string.Empty : _mem.HelpsCount.ToString(); }
	}

	public string Tokens
	{
		get { return (_mem == null) ? string.Empty : _mem.UserInfo.TokenCount.ToString(); }
	}

	public string Order
	{
		get { return (_mem == null) ? "0" : _mem.Order.ToString("D"); }
	}


	internal string SocialSpriteName
	{
		// SocialAvailable has already checked that the member, its SocialNetwork and its image are
		// non-null.
		get { return SocialAvailable ? _mem.UserInfo.SocialNetwork.SocialImage : string.Empty; }
	}

	internal bool SocialAvailable
	{
		get { return _mem != null && _mem.UserInfo.SocialNetwork != null && _mem.UserInfo.SocialNetwork.SocialImage != null; }
	}

	public GuildRole GuildRole
	{
		get { return (_mem == null) ? default(GuildRole) : _mem.Role; }
	}

	public string Role
	{
		// Maps the role enum to a message key through its attribute, then localizes that key.
		get { return (_mem == null) ? string.Empty : Locale.Get(MessageAttribute.GetMessageByEnum(_mem.Role)); }
	}

	public Color ScrollBgColor
	{
		get
		{
			if (_mem != null)
			{
				var colors = this.Use<IDataCenter>().Definitions.GuildOptions.RoleColors;

				Color res;
				// A role missing from the configured RoleColors falls through to the default
				// scroll colour.
				if (colors.TryGetValue(_mem.Role, out res)) return res;
			}

			return Constants.Styles.Colors.ScrollDefaultColor;
		}
	}

	public GuildRole MyRole
	{
		get { return (this.Use<IDataCenter>().Guild.PlayerGuildMember == null) ? default(GuildRole) : this.Use<IDataCenter>().Guild.PlayerGuildMember.GuildRole; }
	}

	public bool IsMyGuild
	{
		get
		{
			// True only when the player has a current guild and this member's user id is a key in
			// its GuildMembers.
			return this.Use<IDataCenter>().Guild.CurrentGuild != null && _mem != null && _mem.GuildMember != null &&
			       this.Use<IDataCenter>().Guild.CurrentGuild.GuildMembers.ContainsKey(_mem.GuildMember.UserId);
		}
	}

	internal void InviteFriend()
	{
		var args = new FriendshipRequestArguments { InviteeId = _mem.UserInfo.UserId };
		this.Use<IGuildSharedLogicCommands>().RequestFriendship(args);
	}

	internal DropDownGuildScenarioViewModel GetDropDownVM()
	{
		var dropDownVM = new DropDownGuildScenarioViewModel(ScreenName.Guild, _container, _viewModelFactory);
		var lst = new System.Collections.Generic.List<DropDownValue>();

		// Options are added only for rows of the player's own guild. Rows of other guilds end up
		// with just the Visit button added below.
		if(IsMyGuild)
		{
			if (!IsMyFriend)
			{
				lst.Add(new DropDownValue((int)EGuildDialogAction.INVITE_FRIEND, "invite_friend", ColoredButton.ButtonColors.GREEN, null));
			}
			// Exactly one of unmute or mute is offered, depending on whether the member's id is in
			// the Muted dictionary.
			if (MuteEnabled)
			{
				lst.Add(new DropDownValue((int)EGuildDialogAction.UNMUTE, "unmute", ColoredButton.ButtonColors.GREEN, null));
			}
			else
			{
				lst.Add(new DropDownValue((int)EGuildDialogAction.MUTE, "mute", ColoredButton.ButtonColors.GREEN, null));
			}
			if (this.Use<IGuildSharedLogicQueries>().CanKick(GetKickingArguments()).IsOk())
			{
				lst.Add(new DropDownValue((int)EGuildDialogAction.EXCLUDE, "exclude", ColoredButton.ButtonColors.RED, null));
			}
			// Probes every GuildRole value. If CanAssignNewRole rejects all of them, the change
			// role entry is left out.
			if (System.Enum.GetValues(typeof(GuildRole)).Cast<GuildRole>().Any(role => this.Use<IGuildSharedLogicQueries>().CanAssignNewRole(GetRoleChangingArgumentsArguments(role)).IsOk()))
			{
				lst.Add(new DropDownValue((int)EGuildDialogAction.CHANGE_ROLE, "change_role", ColoredButton.ButtonColors.GREEN, null));
			}
			
		}
		dropDownVM.Initialize(lst, null, DropDownSide.Right, ArrowAlign.Middle);
		dropDownVM.HybridId = _mem.UserInfo.UserId;
		dropDownVM.UserName = _mem.UserInfo.UserName;
		// Visit is added in every case, after the list is initialized.
		dropDownVM.AddStandartButtons(DropDownGuildScenarioViewModel.StandartButton.Visit);

		return dropDownVM;
	}

	public bool IsMyFriend
	{
		get
		{
			return this.Use<ISocialUser>().IsFriend(_mem.UserInfo.UserId);
		}
	}

	public bool OptionsEnabled
	{
		// Hides options on the player's own row by comparing the member's id with the configured
		// user id.
		get { return IsMyGuild && this.Use<IConfig>().UserId != _mem.UserInfo.UserId; }
	}

	public bool MuteEnabled
	{
		get { return this.Use<IDataCenter>().Guild.Local.BlackList.Muted.Any(a => a.Key == _mem.UserInfo.UserId); }
	}

	public DialogGuildRoleViewModel CreateRoleVM()
	{
		var dialogVM = this.CreateChildViewModel<DialogGuildRoleViewModel>();
		dialogVM.User = _mem.UserInfo;
		return dialogVM;
	}

	public void Kick()
	{
		if (_mem == null) return;

		this.Use<IGuildSharedLogicCommands>().Kick(GetKickingArguments());
	}

	RoleChangingArguments GetRoleChangingArgumentsArguments(GuildRole role)
	{
		var args = new RoleChangingArguments
		{
			UserId = _mem.UserInfo.UserId,
			GuildRole = role,
		};
		return args;
	}
	/// <summary>
	/// Reads CurrentGuild.GuildId without a null check. The drop-down calls this only after
	/// IsMyGuild has confirmed a current guild.
	/// </summary>
	KickingArguments GetKickingArguments()
	{
		var args = new KickingArguments
		{
			KickedId = _mem.UserInfo.UserId,
			SeizedById = this.Use<IDataCenter>().Guild.PlayerId,
			GuildId = this.Use<IDataCenter>().Guild.CurrentGuild.GuildId
		};
		return args;
	}

	public void Mute()
	{
		if (_mem == null) return;
		// Mute and UnMute send the same argument shape and differ only in IsMuted. Both do nothing
		// when no member is set.
		this.Use<IGuildSharedLogicCommands>().UpdateMute(new MutingArguments
		{
			IsMuted = true,
			UserId = _mem.UserInfo.UserId
		});
	}


	public void UnMute()
	{
		if (_mem == null) return;
		this.Use<IGuildSharedLogicCommands>().UpdateMute(new MutingArguments
		{
			IsMuted = false,
			UserId = _mem.UserInfo.UserId
		});
	}


	#endregion
}
