/*
 * Guild chat connection contract: connect, disconnect or retry, send public text, and expose a
 * Messages queue and a MessageArrived event. ConnectionChanged carries the state as a bool.
 */
using System;
using System.Collections.Generic;
using Guilds.Models.Messages;

namespace GuildChat
{
    public interface IGuildChatService : IViewService, IServiceBase
    {
        bool IsConnected { get; }

        Queue<Message> Messages { get; }

        void TryReconnect();

        void Connect();

        void Disconnect();

        void SendPublicMessage(string text);

        event Action<Message> MessageArrived;

        event Action<bool> ConnectionChanged;
    }
}
