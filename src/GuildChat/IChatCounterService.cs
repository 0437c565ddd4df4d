/*
 * Chat counter contract: counts of new chat and incoming messages, a change event, read marking
 * from an int list, and per-message lifetime and visibility checks.
 */
using System;
using System.Collections.Generic;
using Guilds.Models.Messages;

namespace GuildChat
{
    public interface IChatCounterService : IServiceBase
    {
        int CountNewChatMessage { get; }

        int CountNewIncomingMessage { get; }

        event Action onCounterChaged;

        void SetReadedMessage(IEnumerable<int> list);

        bool IsLifetimeIsOver(Message t);

        bool ICanSee(Message t);
    }
}
