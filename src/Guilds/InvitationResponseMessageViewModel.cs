/*
 * Presents an invitation-response chat message. The state of the wrapped invitation request picks
 * the localized text, the background color and whether the add sprite shows. When Init receives
 * new data, it raises change notifications for all four bound properties.
 */
using Guilds.Models;
using Guilds.Models.Messages.Incoming;
using Guilds.Models.Requests;
using System;
using uGUI.Carousel;
using UnityEngine;

namespace Guilds
{
	public class InvitationResponseMessageViewModel : MessageBaseViewModel<InvitationResponseMessage>
	{
		Color acceptColor = Constants.Styles.Colors.PositiveMessageColor;
		Color rejectColor = Constants.Styles.Colors.NegativeMessageColor;

		/// <summary>
		/// This reads through to the request on every access, so every derived property reflects
		/// the data held at that moment.
		/// </summary>
		RequestState requestStatus
		{
			get { return data.InvitationRequest.State; }
		}

		public InvitationResponseMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
		{
			data = new InvitationResponseMessage();
		}

		public string MessageText
		{
			get { return GetMessageText(); }
		}

		public Color BackgroundColor
		{
			// Only Accepted gets the positive color. Pending, Rejected and every other state fall
			// to the negative color.
			get { return requestStatus == RequestState.Accepted ? acceptColor : rejectColor; }
		}

		public bool IsSpriteAdd
		{
			get { return requestStatus == RequestState.Accepted; }
		}

		public UserId UserId
		{
			get { return data.InvitationRequest.InviteeId; }
		}

		protected override void Init(IData _data)
		{
			// The same instance means the bindings are already current, so there is no base init
			// and no notification.
			if (_data == data)
				return;

			base.Init(_data);

			PropertyChanged(() => MessageText);
			PropertyChanged(() => UserId);
			PropertyChanged(() => BackgroundColor);
			PropertyChanged(() => IsSpriteAdd);
		}

		private string GetMessageText()
		{
			switch (data.InvitationRequest.State)
			{
				case RequestState.Accepted:
					return this.Use<ILocale>().Get("accepted_invite");

				case RequestState.Pending:
					return this.Use<ILocale>().Get("pending_invite");

				case RequestState.Rejected:
				// Unavailable shares the plain rejection text.
				case RequestState.Unavailable:
					return this.Use<ILocale>().Get("rejected_invite");

				case RequestState.AutoRejected:
					return this.Use<ILocale>().Get("rejected_invite_by_block");

				default:
					// Any state outside the five handled throws here, and the exception surfaces
					// through the MessageText getter.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
