// Static command facade, its guild part: registers the guild commands and
// queries over the shared logic, the guild directory, the user/guild info loader and the chat
// services in Locator.Container, beside the library ones.
using GuildChat;
using Guilds.SharedLogic;

public static partial class SharedLogicCommands
{
    static partial void RegisterGuild(IServiceContainer container)
    {
        if (!container.IsRegistred<IGuildSharedLogicCommands>())
            container.RegisterType<IGuildSharedLogicCommands, GuildSharedLogicCommands>();
        if (!container.IsRegistred<IGuildSharedLogicQueries>())
            container.RegisterType<IGuildSharedLogicQueries, GuildSharedLogicQueries>();
        if (!container.IsRegistred<IGuildService>())
            container.RegisterType<IGuildService, GuildService>();
        if (!container.IsRegistred<IInfoLoadingService>())
            container.RegisterType<IInfoLoadingService, InfoLoadingService>();
        if (!container.IsRegistred<IGuildChatService>())
            container.RegisterType<IGuildChatService, GuildChatService>();
        if (!container.IsRegistred<IChatCounterService>())
            container.RegisterType<IChatCounterService, ChatCounterService>();
    }
}
