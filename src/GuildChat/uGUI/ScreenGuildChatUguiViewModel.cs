// Guild chat screen model: the chat lines (through IGuildChatService) or the
// incoming cards, oldest first, the unread counts, and sending a line; what is shown is marked read.
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using Guilds.Models.Messages;

namespace GuildChat.uGUI
{
    public class ScreenGuildChatUguiViewModel : ViewModelBase
    {
        private bool _incoming;

        public ScreenGuildChatUguiViewModel(IServiceContainer container, IViewModelFactory factory)
            : base(container, factory)
        {
            // Subscribes here to the chat service and the counter service; OnDispose removes both
            // handlers.
            IGuildChatService chat = Use<IGuildChatService>();
            chat.MessageArrived += OnMessageArrived;
            chat.TryReconnect();
            Use<IChatCounterService>().onCounterChaged += OnCounterChanged;
            // Any change to the incoming dictionary refreshes the page.
            Binder.BindDictionary(Use<IDataCenter>().Guild.Chat, c => c.IncomingMessages, (e, k, m) => Refresh());
            Binder.BindDictionary(Use<IDataCenter>().Guild.Chat, c => c.ChatMessages, (e, k, m) =>
            {
                // Additions to ChatMessages raise no refresh here; a new chat line refreshes
                // through MessageArrived.
                if (e != Parsing.DictionaryEvent.ItemAdded)
                    Refresh();
            });
        }

        /// <summary>True shows the incoming cards, false the chat.</summary>
        public bool IncomingMode
        {
            get { return _incoming; }
            set
            {
                // Switching tabs refreshes the shown page.
                _incoming = value;
                PropertyChanged(() => IncomingMode);
                Refresh();
            }
        }

        /// <summary>The messages of the shown page the player may see, oldest first.</summary>
        public List<Message> Messages
        {
            // Rebuilt on every read. The chat page comes from IGuildChatService and the incoming
            // page from the data center's dictionary. Both are filtered by ICanSee and sorted by
            // Message's own ordering.
            get
            {
                IChatCounterService counter = Use<IChatCounterService>();
                IEnumerable<Message> source = _incoming
                    ? Use<IDataCenter>().Guild.Chat.IncomingMessages.Values
                    : (IEnumerable<Message>)Use<IGuildChatService>().Messages;
                return source.Where(counter.ICanSee).OrderBy(m => m).ToList();
            }
        }

        public int NewChatCount { get { return Use<IChatCounterService>().CountNewChatMessage; } }

        public int NewIncomingCount { get { return Use<IChatCounterService>().CountNewIncomingMessage; } }

        public bool InGuild { get { return Use<IDataCenter>().Guild.CurrentGuild != null; } }

        public void Send(string text)
        {
            Use<IGuildChatService>().SendPublicMessage(text);
        }

        /// <summary>Marks the shown page (the messages the view was given) read.</summary>
        public void MarkShownRead(IEnumerable<Message> shown)
        {
            // Every shown message must have an Id, since reading Value from an empty one throws.
            Use<IChatCounterService>().SetReadedMessage(shown.Select(m => m.Id.Value).ToList());
        }

        private void OnMessageArrived(Message message)
        {
            Refresh();
        }

        private void OnCounterChanged()
        {
            PropertyChanged(() => NewChatCount);
            PropertyChanged(() => NewIncomingCount);
        }

        /// <summary>
        /// Raising Messages makes the bound view rebuild all message views and mark the page read,
        /// so each refresh counts what is shown as read.
        /// </summary>
        private void Refresh()
        {
            PropertyChanged(() => Messages);
            PropertyChanged(() => InGuild);
        }

        protected override void OnDispose()
        {
            Use<IGuildChatService>().MessageArrived -= OnMessageArrived;
            Use<IChatCounterService>().onCounterChaged -= OnCounterChanged;
            base.OnDispose();
        }
    }
}
