/*
 * Supplies the display values for one announcement row. SetAnnouncement stores the announcement,
 * releases the bindings made for the previous sender, and fetches the author's user-with-avatar.
 * It then binds to that user's loaded flags and to the player's current guild. Each handler is
 * also called once straight away, so data that is already available is published immediately. The
 * handlers raise PropertyChanged, and the mediator re-reads the getters, which all return empty
 * values while the player has no current guild. The class also decides who may delete an
 * announcement and issues the delete command.
 */
using System;
using Guilds.Models;
using Guilds.Models.Services;
using Guilds.SharedLogic;
using UnityEngine;

namespace Garsatia.Gui
{
    public class GuildEventScrollElementViewModel : ViewModelBase
    {
        private Announcement _item;
        private DelayedLoadableUserWithTexture _eventSender;

        public GuildEventScrollElementViewModel(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
        }

        /// <summary>
        /// The getters read _item whenever a guild is current, so this has to run before they are
        /// first read.
        /// </summary>
        public void SetAnnouncement(Announcement item){
            _item = item;

			// When the row is reused for another announcement, the bindings on the old sender and
			// its user are dropped before new ones are made.
			if (_eventSender != null)
			{
				Binder.Release(_eventSender);

				if (_eventSender.User != null)
				{
					Binder.Release(_eventSender.User);
				}
			}

			//load avatar
			_eventSender = Use<IInfoLoadingService>().GetUserWithAvatarFromCacheOrDownload(item.Autor);

            Binder.BindProperty<DelayedLoadableUserWithTexture, bool>(_eventSender, e => e.Loaded, AvatarLoadedChanged);
			// The direct call with false as the old value publishes an avatar that was already
			// loaded from cache, without waiting for a later change.
			this.AvatarLoadedChanged(false, _eventSender.Loaded);

            Binder.BindProperty<UserInfo, bool>(_eventSender.User, e => e.Loaded, UserInfoLoadedChanged);
			this.UserInfoLoadedChanged(false, _eventSender.User.Loaded);

            // Every getter depends on InGuild, so a change of the current guild must refresh the
            // row.
            Binder.BindProperty<GuildModel, Guild>(this.Use<IDataCenter>().Guild, model => model.CurrentGuild,
                this.GuildChanged);

            this.GuildChanged(null, this.Use<IDataCenter>().Guild.CurrentGuild);
        }

        private void GuildChanged(Guild oldValue, Guild newValue){
            // A null guild raises no updates here.
            if (newValue == null)
                return;

            // Each new guild gets an IsReady binding, so Role, Text and Time refresh again once
            // its data is ready.
            Binder.BindProperty<Guild, bool>(newValue, model => model.IsReady, this.GuildLoaaded);
            this.UpdateItem();
        }

		private void UserInfoLoadedChanged(bool oldVal, bool newVal)
		{
		    // Only a change to loaded triggers updates; a change back to false is ignored.
		    if (!newVal)
		        return;
			
			PropertyChanged(() => Level);
			PropertyChanged(() => Name);
		}

		private void AvatarLoadedChanged(bool oldVal, bool newVal)
		{
		    if (!newVal)
		        return;

			PropertyChanged(() => Avatar);
		}

        private void GuildLoaaded(bool oldvalue, bool newvalue){
            this.UpdateItem();
        }

        public void UpdateItem(){
            PropertyChanged(() => Role);
            PropertyChanged(() => Text);
            PropertyChanged(() => Time);
        }

        public int Id
        {
            get
            {
                // Returns 0 without a guild, and AnnouncementDeleteCommand would then receive that
                // 0.
                return InGuild ? _item.Id : 0;
            }
        }

        private bool InGuild
        {
            get { return this.Use<IDataCenter>().Guild.CurrentGuild != null; }
        }

	    public string Text
	    {
            get
            {
                return InGuild ? _item.Text : String.Empty;
            }
	    }

	    public GuildRole Role{
            get
            {
                // Falls back to NotInGuild when there is no guild or the author's key is not among
                // GuildMembers, which keeps the member lookup below from failing.
                if (!InGuild || !Use<IDataCenter>().Guild.CurrentGuild.GuildMembers.ContainsKey(_item.Autor))
                {
                    return GuildRole.NotInGuild;
                }
                else
                {
                    return
                        Use<IDataCenter>().Guild.CurrentGuild.GuildMembers[_item.Autor].GuildRole;
                }
		    }
        }

        public string Name
	    {
			get
			{
                return InGuild ? (_eventSender != null ? _eventSender.User.UserName : string.Empty) : string.Empty; 
			}
	    }

        public string Time{
            get
            {
                return InGuild ? _item.Time.TimeStampToChatFormat() : " ";
            }
        }

	    public Texture Avatar
	    {
			get
			{
                return InGuild ? (_eventSender != null ? _eventSender.Texture : null) : null;
			} 
	    }

	    public string Level
	    {
            get
            {
                return InGuild ? (_eventSender != null ? _eventSender.User.Level.ToString() : String.Empty) : String.Empty;
            }
		}

	    public bool AllowDelete
	    {
            get
            {
                // A head may delete any announcement, and an elder only one whose Autor equals the
                // player's UserId; any other role, or no membership, yields false.
                if (Use<IDataCenter>().Guild.PlayerGuildMember != null &&
                    Use<IDataCenter>().Guild.PlayerGuildMember.GuildRole == GuildRole.Head)
                {
                    return true;
                }

                if (Use<IDataCenter>().Guild.PlayerGuildMember != null &&
                    Use<IDataCenter>().Guild.PlayerGuildMember.GuildRole == GuildRole.Elder && this._item.Autor == Use<IDataCenter>().Guild.PlayerGuildMember.UserId)
                {
                    return true;
                }

                return false;
            }
	    }

        public void AnnouncementDeleteCommand(int eventId)
        {
            Use<IGuildSharedLogicCommands>().AnnouncementDeleteCommand(new AnnouncementDeleteArguments
            {
                AnnouncementId = eventId
            });
        }

        public Color GetColorByRole(GuildRole value)
        {
            // The mediator calls this only for roles other than NotInGuild, so that value needs no
            // colour entry.
            return Use<IDataCenter>().Definitions.GuildOptions.RoleColors[value];
        }
	}
}
