// Guild chat connection: there is no chat server, so the chat is the guild
// state's chat (IDataCenter.Guild.Chat.ChatMessages); connecting follows it, and a line is sent as
// the shared logic's guild_send_message command, which posts it into the guild's chat.
using System;
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using Guilds.Models.Messages;
using Parsing;

namespace GuildChat
{
    public class GuildChatService : ServiceBase, IGuildChatService
    {
        private ModelBindingService.Binder _binder;

        public GuildChatService()
        {
            Messages = new Queue<Message>();
        }

        public bool IsConnected { get; private set; }

        public Queue<Message> Messages { get; private set; }

        public event Action<Message> MessageArrived;

        public event Action<bool> ConnectionChanged;

        public void TryReconnect()
        {
            if (!IsConnected)
                Connect();
        }

        /// <summary>Takes the chat's messages as they are (oldest first) and follows the lines that arrive after.</summary>
        public void Connect()
        {
            if (IsConnected)
                return;
            Chat chat = Use<IDataCenter>().Guild.Chat;
            Messages = new Queue<Message>(chat.ChatMessages.Values.OrderBy(m => m));
            _binder = new ModelBindingService.Binder(Use<IModelBindingService>());
            _binder.BindDictionary(chat, c => c.ChatMessages, OnChatChanged);
            SetConnected(true);
        }

        public void Disconnect()
        {
            if (!IsConnected)
                return;
            _binder.Release();
            _binder = null;
            SetConnected(false);
        }

        /// <summary>Sends the line as the player's guild_send_message command; the shared logic refuses it outside a guild or when muted.</summary>
        public void SendPublicMessage(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;
            ISharedController controller = Use<ISharedController>();
            controller.OnAction("guild_send_message", new Dictionary<string, object> { { "Text", text }, { "Time", controller.GetServerTimeNow() } }, false);
        }

        private void OnChatChanged(DictionaryEvent e, int key, Message item)
        {
            if (e == DictionaryEvent.ItemAdded && item != null && !Messages.Contains(item))
            {
                Messages.Enqueue(item);
                if (MessageArrived != null)
                    MessageArrived(item);
            }
            else if (e == DictionaryEvent.ItemRemoved || e == DictionaryEvent.Cleared || e == DictionaryEvent.Nulled)
            {
                Chat chat = Use<IDataCenter>().Guild.Chat;
                Messages = new Queue<Message>(Messages.Where(m => chat.ChatMessages.ContainsValue(m)));
            }
        }

        private void SetConnected(bool connected)
        {
            IsConnected = connected;
            if (ConnectionChanged != null)
                ConnectionChanged(connected);
        }

        protected override void OnDispose()
        {
            if (_binder != null)
                _binder.Release();
        }
    }
}
