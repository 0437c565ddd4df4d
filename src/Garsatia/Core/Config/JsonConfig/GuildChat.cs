// Guild chat settings from the server config; the client reads none of
// their fields.
namespace Garsatia.Core.Config.JsonConfig
{
    public class GuildChat
    {
    }
}
