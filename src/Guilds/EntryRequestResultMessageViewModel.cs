/*
 * View model for the result of the player's guild entry request. It picks a localized text, a
 * background colour and a sprite flag from the request's state, and loads the target guild's info
 * to get its name. Init releases the old bindings, clears GuildInfo and starts GetGuildInfo for
 * the new guild id. The NotifyPropertyChangedOnGuildLoaded override re-notifies GuildInfo and
 * MessageText, so the text picks up the guild name.
 */
namespace Guilds
{
    using System;
    using Common.Models;
    using Guilds.Models.Messages.Incoming;
    using Guilds.Models.Requests;
    using Guilds.SharedLogic;
    using UnityEngine;
    using uGUI.Carousel;

    public class EntryRequestResultMessageViewModel : GuildMessageBaseViewModel<EntryResponseMessage>
    {
        private readonly Color _acceptColor = ToolHelper.HexToColor("69bb73");
        private readonly Color _rejectColor = ToolHelper.HexToColor("b195c9");

        public EntryRequestResultMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(
            container, factory)
        {
            data = new EntryResponseMessage();
        }

        #region Properties

        public string MessageText
        {
            get { return GetMessageText(); }
        }

        public Color BackgroundColor
        {
            // Accepted uses the accept colour. Every other state, Pending included, uses the
            // reject colour.
            get { return RequestStatus == RequestState.Accepted ? _acceptColor : _rejectColor; }
        }

        public bool IsSpriteAdd
        {
            get { return RequestStatus == RequestState.Accepted; }
        }

        private RequestState RequestStatus
        {
            get { return data.EntryRequest.State; }
        }

        private string GuildName
        {
            // Empty while GuildInfo is null, so text built before the guild loads has an empty
            // guild name.
            get { return GuildInfo != null ? GuildInfo.Name : string.Empty; }
        }

        #endregion

        #region Methods

        #region MVVM

        protected override void Init(IData _data)
        {
            if(_data == data)
                return;
            
            // Runs only when a different message is bound, before base.Init replaces the data.
            Binder.Release();
            base.Init(_data);

            // Cleared so the previous message's guild is not shown while the new one is fetched.
            GuildInfo = null;
            PropertyChanged(() => GuildInfo);
            PropertyChanged(() => BackgroundColor);
            PropertyChanged(() => IsSpriteAdd);
            // Called last, after the data is replaced, so it uses the new message's guild id.
            GetGuildInfo(data.EntryRequest.EntryGuildId);
        }

        #endregion

        private string GetMessageText()
        {
            // Rejected and Unavailable share one text. Any other enum value throws
            // ArgumentOutOfRangeException.
            switch(data.EntryRequest.State)
            {
                case RequestState.Accepted:
                    return Use<ILocale>().Get("you_got_in_guild", GuildName);

                case RequestState.Pending:
                    return Use<ILocale>().Get("you_pending_join_guild", GuildName);

                case RequestState.Rejected:
                case RequestState.Unavailable:
                    return Use<ILocale>().Get("you_not_joined_guild", GuildName);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override void NotifyPropertyChangedOnGuildLoaded()
        {
            PropertyChanged(() => GuildInfo);
            // MessageText is notified here and not in Init, because it depends on GuildName.
            PropertyChanged(() => MessageText);
        }

        #endregion
    }
}
