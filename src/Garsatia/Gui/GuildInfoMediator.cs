/*
 * Drives the guild information panel. It binds the guild's level, name, description, type, counts,
 * button texts and button states, the level warning and the emblem from GuildInfoViewModel, with
 * throwing getters so values only flow into the widgets. OnCreate maps the two button clicks and
 * builds the emblem child view, whose emblem is replaced whenever GuildInfo changes. The right
 * button handles leaving: for the player's own, ready guild it asks for confirmation, or shows a
 * notice when leaving is refused. Otherwise it forwards the click. The left button edits the
 * player's own guild, or for another guild branches on the CanJoin error code: a direct join, a
 * confirmed request, a plain notice, or a cooldown dialog.
 */
using System;
using System.Linq;
using Common.Models;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using Guilds.Models.Services;

namespace Garsatia.Gui
{
    using UnityEngine;

    [PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildInfoMediator), "DialogGuilds")]
    public class GuildInfoMediator : View<GuildInfoViewModel>{
        [SerializeField]
        private UIButton _editGuildButton;
        
        [SerializeField]
        private UIButton _leaveGuildButton;

        [SerializeField]
        private UILabel _level;

        [SerializeField]
        private UILabel _name;

        [SerializeField]
        private UILabel _description;

        [SerializeField]
        private UILabel _guildType;

        [SerializeField]
        private UILabel _members;

        [SerializeField]
        private UILabel _friends;

        [SerializeField]
        private UILabel _tokens;

        [SerializeField]
        private UILabel _helps;

        [SerializeField]
        private UILabel _needLevel;

        #region Privates

        #region Autofill

        /// <summary>
        /// The edit flag hides or shows the whole button, while the leave flag below keeps its
        /// button visible and only toggles it through NGUIHelper.
        /// </summary>
        private bool IsEditGuildAvailable
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _editGuildButton.gameObject.SetActive(value);
            }
        }

        private bool IsLeaveGuildAvailable
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                NGUIHelper.ButtonEnable(_leaveGuildButton, value);
            }
        }

        #endregion

        #endregion

		protected override void PrepareBindings() {
            // The left button is edit or join, and the right button is leave; the view model
            // exposes them only by side.
            Bind(() => this.IsEditGuildAvailable, vm => vm.LeftButtonEnabled);
            Bind(() => this.IsLeaveGuildAvailable, vm => vm.RightButtonEnabled);
            Bind<string>(() => this.Level, vm => vm.Level);
            Bind<string>(() => this.Name, vm => vm.Name);
            Bind<string>(() => this.Desc, vm => vm.Description);
            Bind<string>(() => GuildType, vm => vm.GuildType);
            Bind<string>(() => Members, vm => vm.Members);
            Bind<string>(() => Friends, vm => vm.Friends);
            Bind<string>(() => Tokens, vm => vm.Tokens);
            Bind<string>(() => Helps, vm => vm.Helps);
            Bind<string>(() => EditButtonText, vm => vm.LeftButtonText);
            Bind<string>(() => LeavButtonText, vm => vm.RightButtonText);
            Bind<IGuildInfo>(() => GuildInfo, vm => vm.GuildInfo);
            // When CantJoinByLevel is true, the minimum-level label is shown, with its text from
            // MinLevelText.
            Bind<bool>(() => MinLevel, vm => vm.CantJoinByLevel);
            Bind<string>(() => MinLevelText, vm => vm.MinLevelText);
        }

        public string MinLevelText
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _needLevel.text = value;
            }
        }

        public bool MinLevel
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _needLevel.gameObject.SetActive(value);
            }
        }

        public IGuildInfo GuildInfo
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                // A null guild gives the emblem a fresh default Emblem rather than clearing it;
                // guildEmblem must already have been created by CreateEmblemView.
                if (value == null)
                {
                    guildEmblem.ViewModel.Emblem = new Emblem();
                }
                else
                {
                    guildEmblem.ViewModel.Emblem = value.Emblem;
                }
                
            }
        }

        private void ShowCooldownDialog()
        {
            // The static text is set first, then a dynamic message whose lambda re-reads
            // RequestCooldownWaitTimeText on each call, so the dialog can show the time left.
            var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>(this, null, DialogShowMethod.AddFront, null);
			dialog.InitOK(Locale.Get("guild_request_entry_cooldown_dialog_title"), Locale.Get("guild_request_entry_cooldown_dialog_text",  ViewModel.RequestCooldownWaitTimeText), "close", true);

			dialog.InitDynamicMessage(Locale.Get("guild_request_entry_cooldown_dialog_title"), Locale.Get("guild_request_entry_cooldown_dialog_text", ViewModel.RequestCooldownWaitTimeText),
				() => Locale.Get("guild_request_entry_cooldown_dialog_text", ViewModel.RequestCooldownWaitTimeText));
			dialog.UpdateComplexLabel();
			// RequestCooldownWaitTime is read as milliseconds; for example, 90000 becomes a
			// TimeSpan of 1.5 minutes.
			SpeedUpWatcher.Create(TimeSpan.FromMilliseconds(ViewModel.RequestCooldownWaitTime), dialog);
        }

        #region Binded properties

        public string Level
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _level.text = value;
            }
        }

        public string EditButtonText
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                // Single() throws InvalidOperationException unless the button holds exactly one
                // UILabel among its children, and the same holds for the leave button.
                _editGuildButton.GetComponentsInChildren<UILabel>().Single().text = value;
            }
        }

        public string LeavButtonText
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _leaveGuildButton.GetComponentsInChildren<UILabel>().Single().text = value;
            }
        }


        public string Name
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _name.text = value;
            }
        }

        public string Desc{
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _description.text = value;
            }
        }

        public string GuildType{
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _guildType.text = value;
            }
        }

        public string Members
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _members.text = value;
            }
        }

        public string Friends
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _friends.text = value;
            }
        }

        public string Tokens
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _tokens.text = value;
            }
        }

        public string Helps
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                _helps.text = value;
            }
        }
        
        #endregion


        #region Private properties

        private GuildEmblemSpriteMediator guildEmblem;
        #endregion

        public override void OnCreate() {
            // Both clicks are routed to the handlers below, where the view model decides which
            // path each click takes.
            Events.Map(_editGuildButton.onClick, OnEditOrJoinButtonClick);
            Events.Map(_leaveGuildButton.onClick, this.OnLeaveButtonClick);
            // This creates the emblem child view that the GuildInfo setter writes into.
            CreateEmblemView();
        }

        public void CreateEmblemView(){
            var vm = ViewModel.PrepareEmblemVM();
            guildEmblem = Use<IGuiManager>().CreateView<GuildEmblemSpriteMediator>(this.gameObject, null, vm);
		    // The fixed offset is in the local space of this panel's GameObject, which is the
		    // emblem's parent.
		    guildEmblem.transform.localPosition = new Vector3(-252, 150, 0);           
        }

        #region EventHandlers

        private void OnLeaveButtonClick()
        {
            // Confirmation is asked only when the guild is ready and is the player's own; every
            // other case calls RightButtonClick at once.
            if (ViewModel.IsReady && ViewModel.IsMyGuild)
            {
				var dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
                // When leaving is allowed, the yes/no dialog calls RightButtonClick only from its
                // confirm callback. When it is not, only a close dialog with the same text is
                // shown, and nothing else happens.
                if (ViewModel.CanClickRightButton.IsOk())
                {
                    dialog.InitYesNo(Use<ILocale>().GetString("guild_exit"),
                                     Use<ILocale>().GetString(ViewModel.LeaveConfirmText), "yes", "no");
                    dialog.OnConfirm += b => ViewModel.RightButtonClick();
                }
                else
                {
                    dialog.InitOK(Use<ILocale>().GetString("guild_exit"),
                                     Use<ILocale>().GetString(ViewModel.LeaveConfirmText),"close", false);
                }
            }
            else
            {
                ViewModel.RightButtonClick();
            }
        }

        public override ViewType ViewType{
            get
            {
                return ViewType.ChildComponent;
            }
        }

        private void OnEditOrJoinButtonClick() {
            // For the player's own guild, ProcceedEditOrJoin runs at once, with no join checks.
            if (ViewModel.IsMyGuild)
            {
                ViewModel.ProcceedEditOrJoin();
            }
            else{
                switch (ViewModel.CanJoin) {
                    case ErrorCode.Ok:
                        // With Ok, an open guild is joined at once and a by-request guild first
                        // asks for confirmation; any other guild type does nothing.
                        if (ViewModel.GuildInfo.GuildType == Guilds.Models.GuildType.Open) {
                            ViewModel.ProcceedEditOrJoin();
                        }
                        else if (ViewModel.GuildInfo.GuildType == Guilds.Models.GuildType.ByRequest) {
                            var dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
                            dialog.InitYesNo(Use<ILocale>().GetString("join_guild_title"),
                                Use<ILocale>().GetString(ViewModel.JoinText), "yes", "no");
                            dialog.OnConfirm += b => ViewModel.ProcceedEditOrJoin();
                        }
                        break;

                    // These two codes only show a notice built from JoinText and take no further
                    // action.
                    case ErrorCode.UserHasGuild:
                    case ErrorCode.NoPlace:

                        var dialog1 = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
                        dialog1.InitOK(Use<ILocale>().GetString("join_guild_title"),
                            Use<ILocale>().GetString(ViewModel.JoinText), "close", false);
                        break;

                    // A request cooldown gets its own dialog with a countdown instead of the
                    // generic notice.
                    case ErrorCode.RequestCooldown:
                        ShowCooldownDialog();
                        break;

                    default:
                        // Any other code shows a dialog whose title and text keys come from the
                        // error code itself.
                        Use<IGuiManager>().CreateView<DialogYesNoMediator>().InitOK(Use<ILocale>().Get(ViewModel.CanJoin.Title()), Use<ILocale>().Get(ViewModel.CanJoin.Text()),
						                                                            "close", false);
                        break;
                }
            }
        }

        #endregion
    }
}
