/*
 * Keeps the player's muted users, keyed by user id, with the time each was muted. Clear empties
 * the map in place, so any holder of the dictionary sees it emptied.
 */
using System.Collections.Generic;
using Parsing;
using Parsing.Attributes;
using Guilds.Attributes;

namespace Guilds.Models
{
    public class BlackList : INotifyingEntity, IClearable
    {
        public BlackList()
        {
            Muted = new Dictionary<UserId, MuteRecord>();
        }

        public Dictionary<UserId, MuteRecord> Muted { get; set; }

        public void Clear()
        {
            Muted.Clear();
        }
    }

    public class MuteRecord
    {
        public MuteRecord()
        {
        }

        [StateId]
        public UserId UserId { get; set; }
        public double MutingTime { get; set; }
    }
}
