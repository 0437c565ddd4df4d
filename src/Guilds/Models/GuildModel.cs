/*
 * Root of the guild data. It owns the current guild, the local player state, chat, guild house,
 * energy help and the global top list. Incoming context events are routed by their first path
 * segment to either CurrentGuild or Local, and Clear resets each part in turn.
 */
using Parsing;

namespace Guilds.Models
{
    public class GuildModel : AContextEventHandler, IDataCenterModel
    {
        public GuildModel(IServiceContainer container)
            : base(container)
        {
            GuildsGlobalTop = new System.Collections.Generic.Dictionary<string, GuildInfo>();
            Local = new GuildLocal(container);
            // Chat takes this model and Local, so Local must be built before this line.
            Chat = new Chat(this, Local, container);
            GuildHouse = new GuildHouse(container);
            EnergyHelpModel = new EnergyHelpModel(this, container);
        }

        public Guild CurrentGuild { get; set; }
        public GuildLocal Local { get; set; }
        /// <summary>
        /// Read from config on every access, not stored.
        /// </summary>
        public UserId PlayerId { get { return Use<IConfig>().UserId; } }

        public GuildMember PlayerGuildMember
        {
            // Null when there is no guild or the player is not among its members, so callers must
            // check before use.
            get { return CurrentGuild == null || !CurrentGuild.GuildMembers.ContainsKey(PlayerId) ? null : CurrentGuild.GuildMembers[PlayerId]; }
        }

        public Chat Chat { get; set; }
        public GuildHouse GuildHouse { get; set; }
        public EnergyHelpModel EnergyHelpModel { get; set; }
        
        public System.Collections.Generic.Dictionary<string, GuildInfo> GuildsGlobalTop { get; private set; }
        public bool IsGlobalTopReady { get; set; }

        public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
        {
            // Copies the path so the leading segment can be removed without changing the caller's
            // array. For example, ["guild", "name"] becomes ["name"] and is parsed into
            // CurrentGuild. Any other leading segment is ignored, and an empty array throws on
            // index 0.
            var propertyList = new System.Collections.Generic.List<string>(splitPropertyName);
            if (propertyList[0] == "guild")
            {
                propertyList.RemoveAt(0);
                Use<IModelParser>().ParseProperty(this, p => p.CurrentGuild, propertyValue, propertyList);
            }
            else if (propertyList[0] == "guild_local")
            {
                propertyList.RemoveAt(0);
                Use<IModelParser>().ParseProperty(this, p => p.Local, propertyValue, propertyList);
            }
        }

        public void Clear()
        {
            // CurrentGuild is nulled through the parser rather than the setter.
            Use<IModelParser>().SetProperty(this, p => p.CurrentGuild, null);
            Local.Clear();
            Chat.Clear();
            GuildHouse.Clear();
            GuildsGlobalTop.Clear();
            EnergyHelpModel.Clear();
        }
    }
}
