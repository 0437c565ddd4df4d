/*
 * Reports the player's energy gains into their own open energy help request in guild chat. The
 * constructor binds to changes of the player's energy model and of the guild chat message
 * dictionary. A help request message from the configured user for the "energy" resource turns the
 * energy subscription on; its removal, clearing, nulling or completion turns it off. Each rise in
 * energy becomes a FillSelfEnergyRequestArguments holding the gain, sent through
 * IGuildSharedLogicCommands after a deferral, and Clear drops the subscription.
 */
using System;
using Assets.Scripts.GameData.Definitions.GuildHelp;
using Guilds.Models;
using Guilds.Models.Requests;
using Guilds.Models.Services;
using Parsing;
using Guilds.SharedLogic;
using JetBrains.Annotations;
using Messages = Guilds.Models.Messages;

namespace Assets.Scripts.Guilds.Models
{
    public class EnergyHelpModel : DataCenterModel
    {
        #region Methods

        public EnergyHelpModel( GuildModel guild, IServiceContainer container )
            : base( container )
        {
            _guild = guild;
            Binder.BindProperty( Use<IDataCenter>().PlayerModel, p => p.EnergyModel, OnEnergyModelChanged );
            Binder.BindDictionary( _guild.Chat, c => c.ChatMessages, ChatMessagesChanged );
        }

        /// <summary>
        /// The handler is detached from the old model; BindEnergyChange then reads the model from
        /// the data center and resets the energy baseline.
        /// </summary>
        private void OnEnergyModelChanged( [CanBeNull] DLFEnergyModel oldValue, [CanBeNull] DLFEnergyModel newValue )
        {
            if ( oldValue != null )
            {
                oldValue.EnergyValueUpdated -= OnEnergyChanged;
            }
            if ( newValue != null )
            {
                BindEnergyChange();
            }
        }

        /// <summary>
        /// Only help request messages whose requester is the configured user and whose item
        /// definition has resource type "energy" get past the three early returns.
        /// </summary>
        private void ChatMessagesChanged( DictionaryEvent @event, int key, Messages.Message item )
        {
            var helpMessage = item as Messages.Chat.HelpRequestMessage;

            if ( helpMessage == null ) //not requested
            {
                return;
            }

            if ( helpMessage.HelpRequest.RequesterId != Use<IConfig>().UserId ) //not mine
            {
                return;
            }

            var items = Use<IDataCenter>().Definitions.HelpRequestItemDefinition.Items;
            var definition = items[helpMessage.HelpRequest.ResourceDefTypeId];
            if ( definition.ResourceType != "energy" ) //not energy
            {
                return;
            }

            switch ( @event )
            {
                case DictionaryEvent.Created:
                case DictionaryEvent.ItemAdded:
                    BindEnergyChange();
                    break;
                case DictionaryEvent.ItemRemoved:
                    UnbindEnergyChanged();
                    break;
                case DictionaryEvent.ItemUpdated:
                    // An update ends the subscription only once the given amount reaches the
                    // requested amount.
                    if ( RequestFinished( helpMessage.HelpRequest ) )
                    {
                        UnbindEnergyChanged();
                        
                    }
                    break;
                case DictionaryEvent.Cleared:
                    UnbindEnergyChanged();
                    break;
                case DictionaryEvent.Nulled:
                    UnbindEnergyChanged();
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "event", @event, null );
            }
        }

        /// <summary>
        /// Send help on energy gain.
        /// </summary>
        private void OnEnergyChanged( int oldVal, int newVal )
        {
            // Drops or unchanged values send nothing; the caller still stores the new baseline, so
            // a later rise counts from the lower value.
            if ( oldVal >= newVal )
            {
                return;
            }

            GuildMember member = _guild.PlayerGuildMember;
            if ( member == null )
            {
                return; //we are not on a guild - not allowed to help
            }

            if ( !_guild.Chat.ChatMessages.ContainsKey( member.HelpRequestId ) )
            {
                return; //we dont have help request
            }

            var myRequest = (_guild.Chat.ChatMessages[member.HelpRequestId] as Messages.Chat.HelpRequestMessage).HelpRequest;

            if ( RequestFinished( myRequest ) )
            {
                return; // Request was already finished. Shouldn't happen but who knows.
            }

            // Sends only the increase: going from 40 to 55 energy puts 15 into Energy.
            var arguments = new FillSelfEnergyRequestArguments
                {
                    Energy = newVal - oldVal
                };

            ScheduleRequestForNextFrame( arguments );

        }

        private void ScheduleRequestForNextFrame( FillSelfEnergyRequestArguments arguments )
        {
            // Defers the shared-logic call through CoroutineDispatcher.Invoke, passing this model
            // and 0.1f, rather than sending it inside the energy event.
            Use<CoroutineDispatcher>().Invoke( this, () => SendSlRequestToFillGivenHelp( arguments ), 0.1f );
        }

        private void SendSlRequestToFillGivenHelp( FillSelfEnergyRequestArguments arguments )
        {
            Use<IGuildSharedLogicCommands>().FillSelfEnergyHelpRequest( arguments );
        }

        /// <summary>
        /// EnergyValueUpdated delivers only the new value, so _lastEnergy supplies the old one:
        /// with _lastEnergy 10, an update to 8 sends nothing and stores 8, then an update to 12
        /// sends 4.
        /// </summary>
        private void OnEnergyChanged( int newVal )
        {
            OnEnergyChanged( _lastEnergy, newVal );
            _lastEnergy = newVal;
        }

        private void BindEnergyChange()
        {
            DLFEnergyModel energyModel = Use<IDataCenter>().PlayerModel.EnergyModel;
            // Resetting the baseline means energy gained before subscribing is never reported.
            _lastEnergy = energyModel.Energy;
            Use<IDataCenter>().PlayerModel.EnergyModel.EnergyValueUpdated += OnEnergyChanged;
        }

        private void UnbindEnergyChanged()
        {
            Use<IDataCenter>().PlayerModel.EnergyModel.EnergyValueUpdated -= OnEnergyChanged;
        }

        private Boolean RequestFinished( HelpRequest request )
        {
            return request.RequestedAmount <= request.GivenAmount;
        }

        public override void Clear()
        {
            UnbindEnergyChanged();
        }

        #endregion


        #region Fields

        private int _lastEnergy;

        [NotNull] private GuildModel _guild;
        #endregion
    }
}
