// Stand-in for the game's server: one player's world as the server keeps it in memory.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class ServerPlayer
    {
        public ServerPlayer(string uid, string key)
        {
            Uid = uid;
            Key = key;
            State = new JObject();
            Links = new Dictionary<string, string>();
            Batches = new List<JObject>();
        }

        public string Uid { get; private set; }
        public string Key { get; private set; }

        /// <summary>The world's state as the client last uploaded it (empty for a new world).</summary>
        public JObject State { get; set; }

        /// <summary>Linked accounts: link code (DEV, FB, GC, GGS, AMAZON) to the account id.</summary>
        public Dictionary<string, string> Links { get; private set; }

        /// <summary>Every batch upload, in order: its fields, JSON values parsed.</summary>
        public List<JObject> Batches { get; private set; }

        public string Token { get; set; }
        public int Group { get; set; }
    }
}
