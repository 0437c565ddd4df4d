/*
 * Holds the player's friend list as user ids. IsFriend returns false for an empty id before
 * searching the list, and Clear empties the list in place.
 */
using System.Collections.Generic;
using System.Linq;
using Parsing;

namespace Guilds.Models
{
    public class Friendship : INotifyingEntity, IClearable
    {
        public Friendship()
        {
            Friends = new List<UserId>();
        }

        public List<UserId> Friends { get; set; }

        public bool IsFriend(UserId userId)
        {
            return !userId.IsEmpty && Friends.Any(p=>p==userId);
        }

        public void Clear()
        {
            Friends.Clear();
        }
    }
}
