// Help request dialog model: the items the player may ask the guild for
// (the help request item definition) and the notice that the player has left the guild.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameData.Definitions.GuildHelp;
using Garsatia.Gui;
using Guilds.Models;

namespace DorraLin.DragonLands.Guild.HelpRequest
{
    internal class HelpRequestViewModel : ViewModelBase
    {
        private readonly ViewAction _lostGuild = new ViewAction();

        public HelpRequestViewModel(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
            OnLostGuild = _lostGuild.Raise;
            Binder.BindProperty(Use<IDataCenter>().Guild, g => g.CurrentGuild, (o, n) =>
            {
                if (n == null)
                    _lostGuild.Raise();
            });
        }

        /// <summary>Raised when the player's guild is gone.</summary>
        public Action OnLostGuild { get; private set; }

        /// <summary>The items of the definition, cheapest level first.</summary>
        public IEnumerable<HelpRequestItemDefinition.Item> HelpItems
        {
            get
            {
                HelpRequestItemDefinition def = Use<IDataCenter>().Definitions.HelpRequestItemDefinition;
                if (def == null)
                    return Enumerable.Empty<HelpRequestItemDefinition.Item>();
                return def.Items.Values.OrderBy(i => i.MinimumLevelAvailable).ThenBy(i => i.Id).ToList();
            }
        }
    }
}
