/*
 * Help service arguments: a request names an item id, a response names a message id as a plain int
 * rather than Id<Message>, and a cooldown release adds the ReleaseRequest flag.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public class ReleaseHelpCooldownArguments : ServiceArguments
    {
        public bool ReleaseRequest { get; set; }
        public string ItemId { get; set; }
    }

    public class GuildHelpRequestArguments : ServiceArguments
    {
        public string ItemId { get; set; }
    }

    public class GuildHelpResponseArguments : ServiceArguments
    {
        public int MessageId { get; set; }
    }
}
