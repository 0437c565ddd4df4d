/*
 * Displays one guild member row inside a carousel. SetItem hands a MemberData to the view model,
 * and PrepareBindings copies view-model values into the serialized NGUI widgets through this
 * class's setters. The options button, or a click on the whole row when the view model reports it
 * is not IsMyGuild, opens a drop-down scenario anchored to the row. AcceptDropDownResult then maps
 * the chosen id to a dialog or a view-model call. OnDispose closes any drop-down this row still
 * has open.
 */
using System;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

/// <summary>
/// Registers the prefab named "GuildMemberScrollElementPrefab" for the listed platforms.
/// </summary>
[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildMemberScrollElementMediator), "GuildMemberScrollElementPrefab")]
public class GuildMemberScrollElementMediator : View<GuildMemberViewModel>, ICarouselItem<MemberData>, IDropDownButtonScenarioAcceptor
{
	[SerializeField]
	private UILabel _order;

	[SerializeField]
	private UILabel _level;

	[SerializeField]
	private UITexture _avatar;

	[SerializeField]
	private GameObject _mute;

	[SerializeField]
	private UILabel _name;

	[SerializeField]
	private UILabel _role;

	[SerializeField]
	private UILabel _helps;

	[SerializeField]
	private UILabel _tokens;

	[SerializeField]
	private UIButton _options;

	[SerializeField]
	private UISprite _background;

	[SerializeField]
	private UISprite _defaultAvatar;

	[SerializeField]
	private UISprite _orderBackground;

	[SerializeField]
	private UISprite _socialIcon;

	[SerializeField]
	private UIWidget _dropDownAnchorElement;

	/// <summary>
	/// Holds the last drop-down opened from this row so OnDispose can close it. Each options click
	/// replaces it.
	/// </summary>
	private DropDownGuildsScenario _dropDownScenario;

	/// <summary>
	/// Does nothing here, though the carousel item interface requires it.
	/// </summary>
	public void Clear()
	{
	}

	public override void OnCreate()
	{
		this.Events.Map(this._options.onClick, new EventDelegate.Callback(this.OptionsClick));
		// Row clicks are ignored when IsMyGuild is true. Then only the options button opens the
		// menu.
		UIEventListener.Get(base.gameObject).onClick += delegate(GameObject _)
		{
			if (this.ViewModel.IsMyGuild)
			{
				return;
			}
			this.OptionsClick();
		};
	}

	private void OptionsClick()
	{
		// The drop-down takes its entries from the view model. It is passed this row as the result
		// acceptor, plus the row's instance id.
		this._dropDownScenario = this.Use<IGuiManager>().CreateView<DropDownGuildsScenario>(null, null, this.ViewModel.GetDropDownVM());
		this._dropDownScenario.Initialize(this._dropDownAnchorElement, this, base.GetInstanceID());
		this.Use<IScenarioService>().StartScenario(this._dropDownScenario);
	}

	public void AcceptDropDownResult(DropDownValue result)
	{
		// A null result is ignored.
		if (result == null)
		{
			return;
		}
		// Id 2 opens the role dialog, 3 and 4 ask for confirmation before kicking or muting, 5
		// unmutes and 6 invites. Id 1 and unknown ids change nothing.
		switch (result.Id)
		{
		case 1:
			break;
		case 2:
			this.Use<IGuiManager>().CreateView<DialogGuildRoleMediator>(null, null, this.ViewModel.CreateRoleVM());
			return;
		case 3:
		{
			DialogYesNoMediator kickDialog = this.Use<IGuiManager>().CreateView<DialogYesNoMediator>(null, null, null);
			kickDialog.InitYesNo(Locale.Get("kick_from_guild"), Locale.Get("kick_message", new object[]
			{
				this.ViewModel.Name
			}), "yes", "no");
			// The kick runs only from the dialog's OnConfirm handler.
			kickDialog.OnConfirm += new Action<bool>(this.KikUser);
			return;
		}
		case 4:
		{
			DialogYesNoMediator muteDialog = this.Use<IGuiManager>().CreateView<DialogYesNoMediator>(null, null, null);
			muteDialog.InitYesNo(Locale.Get("mute_member"), Locale.Get("mute_confirm", new object[]
			{
				this.ViewModel.Name
			}), "yes", "no");
			muteDialog.OnConfirm += new Action<bool>(this.MuteUser);
			return;
		}
		case 5:
			this.ViewModel.UnMute();
			break;
		case 6:
			this.ViewModel.InviteFriend();
			return;
		default:
			return;
		}
	}

	private void MuteUser(bool obj)
	{
		this.ViewModel.Mute();
	}

	private void KikUser(bool obj)
	{
		this.ViewModel.Kick();
	}

	private bool SocialAvailable
	{
		get
		{
			return this._socialIcon.gameObject.activeSelf;
		}
		set
		{
			// NGUITools.SetActive is used rather than setting the GameObject's active state
			// directly.
			NGUITools.SetActive(this._socialIcon.gameObject, value);
		}
	}

	private string SocialSpriteName
	{
		get
		{
			return this._socialIcon.spriteName;
		}
		set
		{
			// A null sprite name keeps the previous sprite.
			if (value != null)
			{
				this._socialIcon.spriteName = value;
			}
		}
	}

	protected override void PrepareBindings()
	{
		// The base bindings are prepared before this view's own bindings.
		base.PrepareBindings();
		this.Bind<Texture>(() => this.Avatar, (GuildMemberViewModel vm) => vm.Avatar);
		this.Bind<string>(() => this.Name, (GuildMemberViewModel vm) => vm.Name);
		this.Bind<string>(() => this.Tokens, (GuildMemberViewModel vm) => vm.Tokens);
		this.Bind<string>(() => this.Helps, (GuildMemberViewModel vm) => vm.Helps);
		this.Bind<string>(() => this.Order, (GuildMemberViewModel vm) => vm.Order);
		this.Bind<string>(() => this.Role, (GuildMemberViewModel vm) => vm.Role);
		this.Bind<Color>(() => this.ScrollBgColor, (GuildMemberViewModel vm) => vm.ScrollBgColor);
		this.Bind<string>(() => this.Level, (GuildMemberViewModel vm) => vm.Level);
		this.Bind<bool>(() => this.OptionsEnabled, (GuildMemberViewModel vm) => vm.OptionsEnabled);
		this.Bind<bool>(() => this.MuteEnabled, (GuildMemberViewModel vm) => vm.MuteEnabled);
		this.Bind<string>(() => this.SocialSpriteName, (GuildMemberViewModel vm) => vm.SocialSpriteName);
		this.Bind<bool>(() => this.SocialAvailable, (GuildMemberViewModel vm) => vm.SocialAvailable);
	}

	public bool MuteEnabled
	{
		get
		{
			return this._mute.activeSelf;
		}
		set
		{
			this._mute.SetActive(value);
		}
	}

	public bool OptionsEnabled
	{
		get
		{
			return this._options.gameObject.activeSelf;
		}
		set
		{
			this._options.gameObject.SetActive(value);
		}
	}

	public Texture Avatar
	{
		get
		{
			return this._avatar.mainTexture;
		}
		set
		{
			// The default avatar sprite shows whenever no texture is set.
			this._defaultAvatar.enabled = (value == null);
			this._avatar.mainTexture = value;
		}
	}

	public string Name
	{
		get
		{
			return this._name.text;
		}
		set
		{
			this._name.text = value;
		}
	}

	public string Level
	{
		get
		{
			return this._level.text;
		}
		set
		{
			this._level.text = value;
		}
	}

	public string Helps
	{
		get
		{
			return this._helps.text;
		}
		set
		{
			this._helps.text = value;
		}
	}

	public string Tokens
	{
		get
		{
			return this._tokens.text;
		}
		set
		{
			this._tokens.text = value;
		}
	}

	public string Order
	{
		get
		{
			return this._order.text;
		}
		set
		{
			this._order.text = value;
		}
	}

	public string Role
	{
		get
		{
			return this._role.text;
		}
		set
		{
			this._role.text = value;
		}
	}

	public Color ScrollBgColor
	{
		get
		{
			return this._background.color;
		}
		set
		{
			// The order badge and row background always share one color. The getter reads only the
			// row background.
			this._orderBackground.color = value;
			this._background.color = value;
		}
	}

	public override ViewType ViewType
	{
		get
		{
			return ViewType.ChildComponent;
		}
	}

	/// <summary>
	/// Reports the row as visible whatever the bounds.
	/// </summary>
	public bool IsVisible(Bounds inBounds, Transform relativeTo)
	{
		return true;
	}

	public void SetItem(MemberData item, bool isOptimizationCall = false)
	{
		// Only the view model is updated. The isOptimizationCall flag is not read.
		this.ViewModel.Mem = item;
	}

	protected override void OnDispose()
	{
		if (this._dropDownScenario != null)
		{
			this._dropDownScenario.Close();
		}
		base.OnDispose();
	}
}
