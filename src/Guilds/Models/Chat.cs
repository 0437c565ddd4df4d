/*
 * Gathers guild and private messages into two local dictionaries. The constructor binds to the
 * guild model's current guild and hands the local private messages to Binder.StreamDictionary as a
 * source for IncomingMessages. Whenever a guild is set, its shared chat becomes a source for both
 * maps, split by IsIncomingMessage and IsChatMessage. Leaving a guild removes only guild messages,
 * while Clear empties both maps.
 */
using System.Collections.Generic;
using Guilds.Models.Messages;
using Parsing;

namespace Guilds.Models
{
    public class Chat : DataCenterModel
    {
        public Chat(GuildModel guildModel, GuildLocal guildLocal, IServiceContainer container)
            : base(container)
        {
            ChatMessages = new Dictionary<int, Message>();
            IncomingMessages = new Dictionary<int, Message>();

            Binder.BindProperty(guildModel, p => p.CurrentGuild, GuildChanged);
            Binder.StreamDictionary(guildLocal, p => p.PrivateMessages, this, p => p.IncomingMessages);
        }

        public Dictionary<int, Message> ChatMessages { get; set; }

        public Dictionary<int, Message> IncomingMessages { get; private set; }

        private void GuildChanged(Guild oldValue, Guild newValue)
        {
            if (newValue != null)
            {
                // Reads the chat through the data center rather than from newValue. Both bindings
                // share the same Messages source and differ only in their filter.
                Binder.StreamDictionary(Use<IDataCenter>().Guild.CurrentGuild.Chat, p => p.Messages, this, p => p.IncomingMessages, p => p.IsIncomingMessage);
                Binder.StreamDictionary(Use<IDataCenter>().Guild.CurrentGuild.Chat, p => p.Messages, this, p => p.ChatMessages, p => p.IsChatMessage);
            }
            else
            {
                // A null guild removes only entries flagged IsGuildMessage, so private messages
                // from GuildLocal stay in both maps.
                ClearGuildMessages();
            }
        }

        private void ClearMessages()
        {
            // Both maps are emptied through the model parser instead of calling Dictionary.Clear
            // directly.
            Use<IModelParser>().ClearDictionary(this, p => p.ChatMessages);
            Use<IModelParser>().ClearDictionary(this, p => p.IncomingMessages);
        }

        private void ClearGuildMessages()
        {
            Use<IModelParser>().RemoveAll(this, p => p.ChatMessages, p => p.Value.IsGuildMessage);
            Use<IModelParser>().RemoveAll(this, p => p.IncomingMessages, p => p.Value.IsGuildMessage);
        }

        public override void Clear()
        {
            ClearMessages();
        }
    }
}
