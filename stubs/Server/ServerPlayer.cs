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
            State = NewWorld();
            Links = new Dictionary<string, string>();
            Batches = new List<JObject>();
        }

        public string Uid { get; private set; }
        public string Key { get; private set; }

        /// <summary>The world's state as the client last uploaded it (a new world holds its player at level 1 and only its first, built island).</summary>
        public JObject State { get; set; }

        /// <summary>Linked accounts: link code (DEV, FB, GC, GGS, AMAZON) to the account id.</summary>
        public Dictionary<string, string> Links { get; private set; }

        /// <summary>Every batch upload, in order: its fields, JSON values parsed.</summary>
        public List<JObject> Batches { get; private set; }

        private static JObject NewWorld()
        {
            return JObject.Parse("{ player: { level: 1 }, map: { last_item_id: 1, islands: { '1': { item_id: 1, type_id: 'island_1', state: { state_id: 2 } } }, item_type_index: { island_1: { '1': true } } } }");
        }

        public string Token { get; set; }
        public int Group { get; set; }
    }
}
