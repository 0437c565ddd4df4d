/*
 * Holds a guild's messages keyed by int. The Chat model reads this map as the source for its
 * filtered maps, and Clear empties it in place.
 */
using System.Collections.Generic;
using Guilds.Models.Messages;
using Parsing;

namespace Guilds.Models
{
    public class SharedChat : INotifyingEntity, IClearable
    {
        public SharedChat()
        {
            Messages = new Dictionary<int, Message>();
        }

        public Dictionary<int, Message> Messages { get; set; }

        public void Clear()
        {
            Messages.Clear();
        }
    }
}
