// Unread counter of the guild chat and the incoming cards: counts the
// messages of IDataCenter.Guild.Chat the player can see and has not marked read; the read ids are
// kept in PlayerPrefs by player.
using System;
using System.Collections.Generic;
using System.Linq;
using Guilds.Models;
using Guilds.Models.Messages;
using Parsing;
using UnityEngine;

namespace GuildChat
{
    public class ChatCounterService : ServiceBase, IChatCounterService
    {
        private HashSet<int> _read;
        private ModelBindingService.Binder _binder;

        public int CountNewChatMessage
        {
            get { Follow(); return CountNew(Use<IDataCenter>().Guild.Chat.ChatMessages.Values); }
        }

        public int CountNewIncomingMessage
        {
            get { Follow(); return CountNew(Use<IDataCenter>().Guild.Chat.IncomingMessages.Values); }
        }

        public event Action onCounterChaged;

        public void SetReadedMessage(IEnumerable<int> list)
        {
            Follow();
            bool changed = false;
            foreach (int id in list)
                changed |= _read.Add(id);
            if (!changed)
                return;
            PlayerPrefs.SetString(PrefsKey, string.Join(",", _read.Select(i => i.ToString()).ToArray()));
            PlayerPrefs.Save();
            Changed();
        }

        public bool IsLifetimeIsOver(Message t)
        {
            return t.Lifetime != null && t.Lifetime.CanExpire && t.Lifetime.Expired();
        }

        /// <summary>A message is seen unless it has expired or is a line from a player this one has muted.</summary>
        public bool ICanSee(Message t)
        {
            if (IsLifetimeIsOver(t))
                return false;
            var text = t as Guilds.Models.Messages.Chat.TextMessage;
            GuildLocal local = Use<IDataCenter>().Guild.Local;
            return text == null || local == null || local.BlackList == null || local.BlackList.Muted == null || !local.BlackList.Muted.ContainsKey(text.Sender);
        }

        private string PrefsKey
        {
            get { return "guild_read_messages_" + Use<IConfig>().UserHybridId; }
        }

        private int CountNew(IEnumerable<Message> messages)
        {
            return messages.Count(m => !_read.Contains(m.Id.Value) && ICanSee(m));
        }

        /// <summary>On first use: reads the read ids and follows both message lists to tell the views.</summary>
        private void Follow()
        {
            if (_binder != null)
                return;
            _read = new HashSet<int>();
            foreach (string id in PlayerPrefs.GetString(PrefsKey).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                _read.Add(int.Parse(id));
            Chat chat = Use<IDataCenter>().Guild.Chat;
            _binder = new ModelBindingService.Binder(Use<IModelBindingService>());
            _binder.BindDictionary(chat, c => c.ChatMessages, (e, k, m) => Changed());
            _binder.BindDictionary(chat, c => c.IncomingMessages, (e, k, m) => Changed());
        }

        private void Changed()
        {
            if (onCounterChaged != null)
                onCounterChaged();
        }

        protected override void OnDispose()
        {
            if (_binder != null)
                _binder.Release();
        }
    }
}
