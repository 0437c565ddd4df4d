/*
 * View model for a friendship response message. It exposes the other player's id, a localized
 * text, and a colour and sprite flag taken from the response state. Every value is read live from
 * the bound FriendshipRequest. Init re-notifies all four bindable properties only when a different
 * message is bound.
 */
namespace Guilds
{
    using System;
    using Common.Models;
    using static Constants.Styles;
    using Guilds.Models;
    using Guilds.Models.Messages.Incoming;
    using Guilds.Models.Requests;
    using UnityEngine;
    using uGUI.Carousel;

    public class FriendshipResponseMessageViewModel : MessageBaseViewModel<FriendshipResponseMessage>
    {
        /// <summary>
        /// Both colours come from shared style constants. Accepted uses acceptColor and every other
        /// state uses rejectColor.
        /// </summary>
        private Color acceptColor = Colors.PositiveMessageColor;

        private Color rejectColor = Colors.NegativeMessageColor;

        public FriendshipResponseMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(
            container, factory)
        {
        }

        #region Properties

        public string MessageText
        {
            get { return GetMessageText(); }
        }

        public Color BackgroundColor
        {
            get { return requestStatus == RequestState.Accepted ? acceptColor : rejectColor; }
        }

        public bool IsSpriteAdd
        {
            get { return requestStatus == RequestState.Accepted; }
        }

        private RequestState requestStatus
        {
            get { return response.State; }
        }

        public UserId UserId
        {
            // Returns the other party. For example, if InviteeId equals the local Guild.PlayerId,
            // the invitor's id is returned; otherwise the invitee's id is returned.
            get { return response.InviteeId == Use<IDataCenter>().Guild.PlayerId ? response.InvitorId : response.InviteeId; }
            // Assignments are ignored.
            set { }
        }

        private FriendshipRequest response
        {
            get { return data.FriendshipRequest; }
        }

        #endregion

        #region Methods

        #region MVVM

        protected override void Init(IData _data)
        {
            // Rebinding the same instance raises no notifications.
            if(_data == data)
                return;
            
            base.Init(_data);
            PropertyChanged(() => MessageText);
            PropertyChanged(() => UserId);
            PropertyChanged(() => BackgroundColor);
            PropertyChanged(() => IsSpriteAdd);
        }

        #endregion

        private string GetMessageText()
        {
            // Rejected and Unavailable share one text. Any value outside the listed cases throws
            // ArgumentOutOfRangeException.
            switch(response.State)
            {
                case RequestState.Accepted:
                    return Use<ILocale>().Get("accepted_friendship");

                case RequestState.Pending:
                    return Use<ILocale>().Get("pending_friendship");

                case RequestState.Rejected:
                case RequestState.Unavailable:
                    return Use<ILocale>().Get("rejected_friendship");

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
