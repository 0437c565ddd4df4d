/*
 * Reports the player's energy gains to shared logic while the player has an unfinished energy help
 * request in guild chat. The constructor binds to the player's EnergyModel property and to the
 * chat message dictionary. Chat events for the user's own energy-type help request attach or
 * detach the energy handler. Each energy rise becomes FillSelfEnergyRequestArguments, sent through
 * IGuildSharedLogicCommands after a 0.1 delay on the CoroutineDispatcher. _lastEnergy carries the
 * previous value between energy updates.
 */
using Assets.Scripts.GameData.Definitions.GuildHelp;
using Guilds.Models.Requests;
using Guilds.Models.Services;
using Guilds.SharedLogic;

namespace Guilds.Models
{
    public class EnergyHelpModel : global::Parsing.DataCenterModel
    {
        /// <summary>
        /// Previous energy value, needed because EnergyValueUpdated supplies only the new one; it
        /// is reseeded whenever the handler is attached.
        /// </summary>
        private int _lastEnergy;
        private readonly GuildModel _guild;

        public EnergyHelpModel(GuildModel guild, IServiceContainer container) : base(container)
        {
            _guild = guild;
            Binder.BindProperty<IPlayerModel, DLFEnergyModel>(Use<IDataCenter>().PlayerModel, p => p.EnergyModel, OnEnergyModelChanged);
            Binder.BindDictionary(_guild.Chat, c => c.ChatMessages, ChatMessagesChanged);
        }

        private void OnEnergyModelChanged(DLFEnergyModel oldValue, DLFEnergyModel newValue)
        {
            if(oldValue != null)
            {
                oldValue.EnergyValueUpdated -= OnEnergyChanged;
            }
            if(newValue != null)
            {
                _lastEnergy = newValue.Energy;
                newValue.EnergyValueUpdated += OnEnergyChanged;
            }
        }
        private void ChatMessagesChanged(global::Parsing.DictionaryEvent evnt, int index, Messages.Message value)
        {
            var message = value as Messages.Chat.HelpRequestMessage;
            if (message == null) return;
            if (message.HelpRequest.RequesterId != Use<IConfig>().UserId) return;
            var defs = Use<IDataCenter>().Definitions.HelpRequestItemDefinition.Items;
            var helpRequestItemDefinition = defs[message.HelpRequest.ResourceDefTypeId];
            if (helpRequestItemDefinition.ResourceType != "energy") return;

            // Each attach adds one event subscription and each detach removes one, so attaches and
            // detaches must come in pairs for a single handler to stay registered.
            switch(evnt)
            {
                case global::Parsing.DictionaryEvent.Created:
                case global::Parsing.DictionaryEvent.ItemAdded:
                    BindEnergyChange();
                    break;
                case global::Parsing.DictionaryEvent.ItemRemoved:
                    UnbindEnergyChanged();
                    break;
                case global::Parsing.DictionaryEvent.ItemUpdated:
					// An updated request stops reporting once GivenAmount reaches RequestedAmount.
					if(RequestFinished(message.HelpRequest))
						UnbindEnergyChanged();
					break;
                case global::Parsing.DictionaryEvent.Cleared:
                    UnbindEnergyChanged();
                    break;
                case global::Parsing.DictionaryEvent.Nulled:
                    UnbindEnergyChanged();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("event", evnt, null);
            }
		}

	    private void OnEnergyChanged(int oldVal, int newVal)
	    {
		    // Only increases count. Example: energy going from 10 to 15 while the player's
		    // request, looked up by the guild member's HelpRequestId, is unfinished sends Energy =
		    // 5.
		    if (oldVal >= newVal) return;
			var guildMember = _guild.PlayerGuildMember;
		    if(guildMember != null && _guild.Chat.ChatMessages.ContainsKey(guildMember.HelpRequestId))
			{
			    var message = _guild.Chat.ChatMessages[guildMember.HelpRequestId] as Messages.Chat.HelpRequestMessage;
			    var request = message.HelpRequest;
				if(!RequestFinished(request))
				{
					var args = new FillSelfEnergyRequestArguments(){Energy = newVal - oldVal};
					ScheduleRequestForNextFrame(args);
				}
			}
	    }

		void ScheduleRequestForNextFrame(FillSelfEnergyRequestArguments arguments)
		{
			Use<CoroutineDispatcher>().Invoke(this, () => SendSlRequestToFillGivenHelp(arguments), 0.1f);
		}

	    void SendSlRequestToFillGivenHelp(FillSelfEnergyRequestArguments arguments)
		{
			Use<IGuildSharedLogicCommands>().FillSelfEnergyHelpRequest(arguments);
		}

	    /// <summary>
	    /// Compares against _lastEnergy before overwriting it: with _lastEnergy 20 and an update to
	    /// 25, the call is OnEnergyChanged(20, 25), and then _lastEnergy becomes 25.
	    /// </summary>
	    private void OnEnergyChanged(int newVal)
		{
			OnEnergyChanged(_lastEnergy, newVal);
			_lastEnergy = newVal;
		}

		private void BindEnergyChange()
		{
			var energyModel = Use<IDataCenter>().PlayerModel.EnergyModel;
			_lastEnergy = energyModel.Energy;
			Use<IDataCenter>().PlayerModel.EnergyModel.EnergyValueUpdated += OnEnergyChanged;
		}
        private void UnbindEnergyChanged()
		{
			Use<IDataCenter>().PlayerModel.EnergyModel.EnergyValueUpdated -= OnEnergyChanged;
		}

		/// <summary>
		/// Requested 10 with given 10 counts as finished; a request for 0 is finished from the
		/// start.
		/// </summary>
		private bool RequestFinished(HelpRequest request)
		{
			return request.RequestedAmount <= request.GivenAmount;
		}

	    public override void Clear()
	    {
			UnbindEnergyChanged();
	    }
	}
}
