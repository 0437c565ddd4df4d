/*
 * Shows one guild announcement as a row in a scroll list. Six view-model values are bound onto
 * labels, the avatar texture and the background sprite, and the view getters throw, so data only
 * flows from the view model into the widgets. A click on the row opens a drop-down with a single
 * delete entry, but only when the view model allows deletion. The chosen entry comes back through
 * AcceptDropDownResult, where id 0 sends the announcement id to the view model's delete command.
 * The click handler is attached in Awake and detached in OnDispose.
 */
using System;
using System.Collections.Generic;
using Garsatia.Core.Config;
using Garsatia.Gui;
using Guilds.Models;
using UnityEngine;

namespace Garsatia.Gui
{
    [PlatformSpecificView(RunPlatform.All, typeof(GuildEventScrollElementMediator), "GuildEventScrollElement")]
    public class GuildEventScrollElementMediator : View<GuildEventScrollElementViewModel>, IDropDownButtonScenarioAcceptor
    {

        [SerializeField]
        private UILabel _eventLabel;

	    [SerializeField] private UILabel _level;

        [SerializeField]
        private UILabel _roleLabel;

        [SerializeField]
        private UILabel _nameLabel;

        [SerializeField]
        private UILabel _timeLabel;

        [SerializeField]
        private UITexture _avatar;

        [SerializeField]
        private UISprite _defaultAvatar;

        [SerializeField]
        private UISprite _bgSprite;

        [SerializeField]
        private UIEventListener _eventListener;

        public GuildEventScrollElementMediator(){
        }

        private void Awake(){
            // Removal in OnDispose works because delegates to the same method on the same instance
            // compare equal, so this pair must stay matched.
            this._eventListener.onClick += new UIEventListener.VoidDelegate(this.OnScrollClick);
        }

        protected override void OnDispose(){
            this._eventListener.onClick -= new UIEventListener.VoidDelegate(this.OnScrollClick);
            base.OnDispose();
        }

        protected override void PrepareBindings(){
            base.PrepareBindings();
            // Each Bind pairs a view setter with a view-model property; only the setters here do
            // anything, since every getter throws.
            base.Bind<string>(() => this.Text, (GuildEventScrollElementViewModel vm) => vm.Text);
            base.Bind<GuildRole>(() => this.Role, (GuildEventScrollElementViewModel vm) => vm.Role);
            base.Bind<string>(() => this.Name, (GuildEventScrollElementViewModel vm) => vm.Name);
            base.Bind<string>(() => this.Time, (GuildEventScrollElementViewModel vm) => vm.Time);
            base.Bind<Texture>(() => this.Avatar, (GuildEventScrollElementViewModel vm) => vm.Avatar);
            base.Bind<string>(() => this.Level, (GuildEventScrollElementViewModel vm) => vm.Level);
        }

        

        public string Text {
            get {
                throw new NotImplementedException();
            }
            set {

                _eventLabel.text = value;
            }
        }

	    public GuildRole Role
	    {
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				// NotInGuild also covers authors missing from the current member list, so those
				// rows get the default colour and the old-member text instead of a RoleColors
				// lookup.
				if (value == GuildRole.NotInGuild)
				{
					_bgSprite.color = Constants.Styles.Colors.ScrollDefaultColor;
					_roleLabel.text = Locale.Instance.GetString("old_member");
				}
				else
				{
					// The colour comes from the guild options table, and the label uses the
					// message key attached to the enum value.
					_bgSprite.color = this.ViewModel.GetColorByRole(value);
					_roleLabel.text = Locale.Instance.GetString(MessageAttribute.GetMessageByEnum(value));
				}
				
				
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
				_nameLabel.text = value;
			}
	    }


        public string Time
	    {
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				_timeLabel.text = value;
			}
		}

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

        public Texture Avatar
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                // Through Unity's object-to-bool conversion, the placeholder sprite shows exactly
                // when no texture is given, whether the value is null or a destroyed object.
                this._defaultAvatar.enabled = !value;
                this._avatar.mainTexture = value;
            }
        }

        public void OnScrollClick(GameObject sender){
            // AllowDelete is true only for the guild head, or for an elder on their own
            // announcement; everyone else gets no menu.
            if (!ViewModel.AllowDelete)
                return;

			// The menu has one entry with id 0, and that id is what AcceptDropDownResult checks,
			// so the two must change together.
			var dropDownVm = this.ViewModel.CreateChildViewModel<DropDownButtonScenarioViewModel>();

			
			dropDownVm.Initialize(
				new List<DropDownValue>(){
					new DropDownValue(0, Locale.Get("delete"), ColoredButton.ButtonColors.GREEN, null)
				},
				null,
				DropDownSide.Right,
				ArrowAlign.Top);
			var scenario = Use<IGuiManager>().CreateView<SimpleDropDownScenario>(null, null, dropDownVm);
			// The row itself is passed in, so the chosen entry is returned through
			// AcceptDropDownResult.
			scenario.Initialize(this._bgSprite, this, GetInstanceID());

			this.Use<IScenarioService>().StartScenario(scenario);
        }

        public void AcceptDropDownResult(DropDownValue result)
        {
            // A null result or any id other than 0 does nothing.
            if (result != null && result.Id == 0)
            {
                this.OnDropDownClick();
            }
        }

        public void OnDropDownClick(){
            // Id falls back to 0 when the player has no current guild, so in that case the command
            // carries 0 rather than the announcement id.
            ViewModel.AnnouncementDeleteCommand(ViewModel.Id);
        }

        public override ViewType ViewType {
            get {
                return ViewType.ChildComponent;
            }
        }
    }
}
