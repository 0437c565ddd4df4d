using System.Collections.Generic;
using Guilds.Models;
using Parsing;

namespace DorraLin.DragonLands.StarterPack.Models
{
    /// <summary>
    /// The starter pack state of events.StarterPack: one result per pack start, as the shared
    /// logic's event manager appends them.
    /// </summary>
    public class StarterPack : INotifyingEntity
    {
        public List<StarterPackResult> Results { get; set; }

        /// <summary>The latest pack still in its "Started" condition, or null.</summary>
        public StarterPackResult Current { get; private set; }

        /// <summary>Refreshes Current after the parser has applied a change.</summary>
        public void HandleContextEvent()
        {
            Current = null;
            if (Results == null)
            {
                return;
            }
            foreach (StarterPackResult result in Results)
            {
                if (result != null && result.Condition == "Started")
                {
                    Current = result;
                }
            }
        }
    }

    public class StarterPackResult : INotifyingEntity
    {
        public string Condition { get; set; }

        public string DefinitionId { get; set; }

        public Lifetime Lifetime { get; set; }
    }
}
