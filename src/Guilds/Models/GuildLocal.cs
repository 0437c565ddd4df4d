/*
 * Holds the player's local guild state: private messages, blacklist, friends, cooldowns for help
 * and entry requests, per-resource cooldowns, a pending entry request and preferences. The
 * container is passed on to the cooldowns the constructor creates. Clear resets the messages, the
 * item counter, the blacklist and the friends. It leaves the cooldowns, the entry request and the
 * preferences as they are.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using Guilds.Models.Requests;
using Parsing;

namespace Guilds.Models
{
    public class GuildLocal : INotifyingEntity, IClearable
    {
        private readonly IServiceContainer _container;

        public GuildLocal(IServiceContainer container)
        {
            _container = container;
            // The Chat model's constructor passes this map to Binder.StreamDictionary as a source
            // for its IncomingMessages.
            PrivateMessages = new Dictionary<int, Guilds.Models.Messages.Message>();
            BlackList = new BlackList();
            Friendship = new Friendship();
            EntryRequestCooldown = new Cooldown(_container);
            HelpCooldown = new Cooldown(_container);
            ResourceCooldowns = new Dictionary<string, ResourceCooldown>();
            Preferences = new Preferences();
        }

        public Dictionary<int, Guilds.Models.Messages.Message> PrivateMessages { get; set; }
        public BlackList BlackList { get; set; }
        public Friendship Friendship { get; set; }

        public int LastItemId { get; set; }

        public Cooldown HelpCooldown { get; set; }
        public Dictionary<String, ResourceCooldown> ResourceCooldowns { get; set; }

        /// <summary>
        /// Not created by the constructor, so it stays null until something assigns it.
        /// </summary>
        public EntryRequest EntryRequest { get; set; }
        public Cooldown EntryRequestCooldown { get; set; } 

        public Preferences Preferences { get; set; }

        public void Clear()
        {
            PrivateMessages.Clear();
            LastItemId = 0;
            BlackList.Clear();;
            Friendship.Clear();
        }
    }

    /// <summary>
    /// Player preferences. Clear turns RejectInvites back to false.
    /// </summary>
    public class Preferences : INotifyingEntity, IClearable
    {
        public Preferences()
        {
        }

        public bool RejectInvites { get; set; }
        public void Clear()
        {
            RejectInvites = false;
        }
    }
}
