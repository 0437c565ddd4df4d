/*
 * Supplies the inviter, localized text, guild info and button lock state for an invitation
 * message, and sends accept or reject answers through the guild shared-logic commands. Init resets
 * state for each new message and requests the inviting guild's info. The view refreshes its
 * GuildInfo and BlockButtons bindings once the guild load is reported.
 */
namespace Guilds
{
	using Common;
	using Common.Models;
	using Guilds.Models;
	using Guilds.Models.Messages.Incoming;
	using Guilds.Models.Services;
	using Guilds.SharedLogic;
	using Guilds.Models.Requests;
	using uGUI.Carousel;

	/// <summary>
	/// Invitation request message view model.
	/// </summary>
	public class InvitationRequestMessageViewModel : GuildMessageBaseViewModel<InvitationRequestMessage>
	{
		/// <summary>
		/// Set once an answer is sent and cleared when Init receives a different message, so a
		/// reused entry can be answered again.
		/// </summary>
		private bool _blockOnAnswer;
		public bool GuildIsFull { get { return GuildInfo.IsFull; } }
		
		public InvitationRequestMessageViewModel(IServiceContainer container, IViewModelFactory factory)
			: base(container, factory)
		{ }
		
		public UserId InviterId { get { return data.InvitationRequest.InvitorId; } }
		
		public string MessageText { get { return this.Use<ILocale>().Get("guild_invitation"); }}
		
		/// <summary>
		/// Buttons stay locked while guild info is missing or not loaded, while neither an accept
		/// nor a reject passes the CanRespondInvite query, or after an answer was sent.
		/// </summary>
		public bool BlockButtons { get { return GuildInfo == null || !GuildInfo.Loaded || !CanRespond() || _blockOnAnswer; } }
		
		public bool InGuild
		{
			get { return this.Use<IDataCenter>().Guild.CurrentGuild != null; }
		}

		private IGuildSharedLogicCommands GuildCommands { get { return this.Use<IGuildSharedLogicCommands>(); } }

		public void Accept()
		{
			// The flag is set and announced right after the command, so the bound buttons lock and
			// a second click cannot send another answer.
			this.GuildCommands.RespondInvite(GetRespondArguments(RequestState.Accepted));
			this._blockOnAnswer = true;
			this.PropertyChanged(() => this.BlockButtons);
		}
		
		public void Reject()
		{
			this.GuildCommands.RespondInvite(GetRespondArguments(RequestState.Rejected));
			this._blockOnAnswer = true;
			this.PropertyChanged(() => this.BlockButtons);
		}
		
		private bool CanRespond()
		{
			// True when either answer passes the query, so the buttons unlock if at least one of
			// the two responses is allowed.
			return this.Use<IGuildSharedLogicQueries>().CanRespondInvite(GetRespondArguments(RequestState.Accepted)).IsOk()
				|| this.Use<IGuildSharedLogicQueries>().CanRespondInvite(GetRespondArguments(RequestState.Rejected)).IsOk();
		}
		
		/// <summary>
		/// Combines the message id, the chosen state, statistics built from the guild info, the
		/// inviting guild, the current player's id and the Invite entry way.
		/// </summary>
		private Guilds.Models.Services.InvitationResponseArguments GetRespondArguments(RequestState state)
		{
			return new Guilds.Models.Services.InvitationResponseArguments()
			{
				MessageId = this.data.Id,
				State = state,
				StatisticsInfo = new Guilds.Models.Services.StatisticsInfo(this.GuildInfo),
				InvitingGuildId = this.data.InvitationRequest.InvitingGuildId,
				IncomerId = this.Use<IDataCenter>().Guild.PlayerId,
				EntryWay = Common.Models.EntryWay.Invite,
			};
		}
		
		protected override void Init (IData _data)
		{
			// The same data reference means nothing changed, so the answer flag is kept and the
			// guild is not requested again.
			if(_data == this.data) return;
			
			base.Init(_data);
			this._blockOnAnswer = false;
			
			PropertyChanged(() => BlockButtons);
			
			// Starts the guild info lookup; BlockButtons stays true until that info reports
			// Loaded.
			GetGuildInfo(this.data.InvitationRequest.InvitingGuildId);
			
			PropertyChanged(() => InviterId);
			PropertyChanged(() => MessageText);
			PropertyChanged(() => GuildInfo);
		}

		protected override void NotifyPropertyChangedOnGuildLoaded()
		{
			PropertyChanged(()=> GuildInfo);
			
			PropertyChanged(()=> BlockButtons);
		}
	}
}
