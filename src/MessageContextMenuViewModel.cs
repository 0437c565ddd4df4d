/*
 * View model for the message context menu, tied to one user id. Setting UserId loads that user's
 * info and tracks when loading finishes. The mute label and Mute read the guild's local black list
 * to choose between muting and unmuting. CreateMuteScenarioVm passes the id and loaded name to the
 * confirmation dialog.
 */
using System.Linq.Expressions;
using Guilds.Models;
using Guilds.SharedLogic;
using Guilds.Models.Services;

public class MessageContextMenuViewModel : ViewModelBase {

	private UserInfo _user;
	private UserId _userId = UserId.Empty;

	public MessageContextMenuViewModel (IServiceContainer container, IViewModelFactory factory) : base(container, factory) {}

	#region Properties

	public UserId UserId {
		get { return _userId; }
		set {
			// Drops the binding to the previously selected user so its load events no longer reach
			// this view model.
			Binder.Release ();
			_userId = value;
			_user = Use<IInfoLoadingService> ().GetUserFromCacheOrDownload(_userId);
			Binder.BindProperty(_user, u => u.Loaded, OnUserInfoLoadedChanged);
			// Runs the handler with the current state right away, so a user who is already loaded
			// notifies without waiting for a change.
			OnUserInfoLoadedChanged(_user.Loaded, _user.Loaded);
		}
	}

	public string LabelButtonVisit {
		get { return Locale.Get("dlf_dialog_tournament_visit"); }
	}

	public string LabelButtonMute {
		get { return InBanned() ? Locale.Get("unmute") : Locale.Get("mute"); }
	}

	private ILocale Locale {
		get { return Use<ILocale>(); }
	}

	private string UserName {
		get { return _user == null ? string.Empty : _user.UserName; }
	}

	#endregion

	#region Methods

	public void Mute () {
		BlackList list = Use<IDataCenter> ().Guild.Local.BlackList;
		var mutedDict = list.Muted;
		MutingArguments args = new MutingArguments() {
			UserId = this.UserId,
			//если этот пользователь уже есть в чс - тогда мы его должны удалить
			IsMuted = !mutedDict.ContainsKey(this.UserId)
		};
		// A user already present in Muted gives IsMuted false, so the same command also unmutes.
		Use<IGuildSharedLogicCommands> ().UpdateMute (args);
	}

	//переход в комнату указанного игрока
	public void Visit() {
		Use<IGuiManager>().Dialog.CloseAll(true);
		IGameStateService gameState = Use<IGameStateService>();
		gameState.OpenBattleSceneWindowType = EventOnBattleSceneStart.NONE;
		Use<ISwitchRoomController>().SwitchRoom(UserId);
	}

	//проверка находится ли данный пользователь в чс или нет
	public bool InBanned() {
		BlackList blackList = Use<IDataCenter> ().Guild.Local.BlackList;
		return blackList.Muted.ContainsKey (UserId);
	}

	public MuteWithDialogScenarioViewModel CreateMuteScenarioVm() {
		MuteWithDialogScenarioViewModel vm = CreateChildViewModel<MuteWithDialogScenarioViewModel> ();
		vm.UserId = UserId;
		vm.UserName = UserName;
		return vm;
	}

	#endregion

	#region Event handlers

	private void OnUserInfoLoadedChanged (bool oldVal, bool newVal) {
		if (!newVal)
			return;
		PropertyChanged(() => UserName);
	}

	#endregion
}
