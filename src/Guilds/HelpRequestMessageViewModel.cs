/*
 * View model for a guild help-request chat message. It exposes the requester, given versus
 * requested progress, a resource icon and whether the help button is active. TryHelp blocks the
 * buttons and sends RespondHelp with the message id. Init re-notifies progress and button state
 * even when the same message is rebound, and resets the block when a new message is bound. Help
 * availability comes from the shared-logic CanHelp query, asked again on every read.
 */
namespace Guilds
{
    using System.Collections.Generic;
    using Assets.Scripts.GameData.Definitions.GuildHelp;
    using Common.Models;
    using Guilds.Models;
    using Guilds.Models.Messages.Chat;
    using Guilds.Models.Requests;
    using Guilds.Models.Services;
    using Guilds.SharedLogic;
    using uGUI.Carousel;

    public class HelpRequestMessageViewModel : MessageBaseViewModel<HelpRequestMessage>
    {
        private bool blockButtons;

        /// <summary>
        /// Resource ids listed here get a fixed icon. All other resources fall back to the IconId
        /// of their definition.
        /// </summary>
        private Dictionary<string, string> monkeyIconMap = new Dictionary<string, string>
        {
            { "game_balance", "icon_quest_gold_0" }
            /* key - ResourceDefId, value - icon_id */
        };

        public HelpRequestMessageViewModel(IServiceContainer container, IViewModelFactory factory) : base(
            container, factory)
        {
        }

        #region Properties

        public UserId UserId
        {
            get { return request.RequesterId; }

            set { /* don't need set user id here */}
        }

        public int Progress
        {
            get { return request.GivenAmount; }
        }

        public int MaxProgress
        {
            get { return request.RequestedAmount; }
        }

        public bool BlockButtons
        {
            get { return blockButtons; }

            // Raises the BlockButtons notification on every assignment, even when the value is
            // unchanged.
            protected set
            {
                blockButtons = value;
                PropertyChanged(() => BlockButtons);
            }
        }

        public string RecourceIconName
        {
            get
            {
                // The map is checked first. For example, "game_balance" returns its fixed icon,
                // while any other id goes through GetResourceDef.
                return monkeyIconMap.ContainsKey(resourceDefName)
                    ? monkeyIconMap[resourceDefName]
                    : GetResourceDef(resourceDefName).IconId;
            }
        }

        public bool AvtiveHelpButton
        {
            // Active only for a message with a non-zero id, and only when CanHelp succeeds or
            // fails with NotEnoughResources alone. The button therefore stays enabled when the
            // player lacks resources.
            get { return data.Id.Value != 0 && (HelpAvailabilityResult.IsOk() || HelpAvailabilityResult == ErrorCode.NotEnoughResources); }
        }

        public ErrorCode HelpAvailabilityResult
        {
            get { return Use<IGuildSharedLogicQueries>().CanHelp(arg);}
        }

        private string resourceDefName
        {
            // ResourceDefTypeId indexes the definition's Items to get the resource id.
            get { return requestDef.Items[request.ResourceDefTypeId].ResourceId; }
        }

        private HelpRequestItemDefinition requestDef
        {
            get { return Use<IDataCenter>().Definitions.HelpRequestItemDefinition; }
        }

        private HelpRequest request
        {
            get { return data.HelpRequest; }
        }

        private GuildHelpResponseArguments arg
        {
            // Builds new arguments on each read, carrying only the message id.
            get {return new GuildHelpResponseArguments { MessageId = data.Id.Value };}
        }

        #endregion

        #region Methods

        #region MVVM

        protected override void Init(IData _data)
        {
            // When the same message is rebound, only Progress and AvtiveHelpButton are
            // re-notified, so updated amounts and availability reach the view. BlockButtons keeps
            // its value.
            if(_data == data)
            {
                PropertyChanged(() => Progress);
                PropertyChanged(() => AvtiveHelpButton);
                return;
            }

            base.Init(_data);
            // A new message clears any block left by TryHelp.
            BlockButtons = false;
            PropertyChanged(() => UserId);
            PropertyChanged(() => RecourceIconName);
            PropertyChanged(() => AvtiveHelpButton);
            PropertyChanged(() => Progress);
        }

        #endregion

        public void TryHelp()
        {
            // Buttons are blocked before the command is sent; the block is cleared only when a
            // different message is bound.
            BlockButtons = true;
            Use<IGuildSharedLogicCommands>().RespondHelp(arg);
        }

        private IObjectDefinitionDescription GetResourceDef(string defName)
        {
            // The as-cast yields null when the definition is not an IObjectDefinitionDescription.
            return Use<IDataCenter>().Definitions.GetDefinition(defName) as IObjectDefinitionDescription;
        }

        #endregion
    }
}
