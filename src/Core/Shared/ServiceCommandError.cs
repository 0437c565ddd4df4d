/*
 * Data record naming a failed service command, its guild and parameters.
 */
using Guilds.Models;
using Parsing;

namespace CoreShared
{
    public class ServiceCommandError : INotifyingEntity
    {
        public string Name { get; set; }
        public SId<Guild> GuildId { get; set; }
        public AJSValue Params { get; set; }
    }
}
