// Stand-in for the Haxe standard library for C#: the field-name hash the generated code passes with each name, and the way back from hash to name.
namespace haxe.lang
{
	public static class FieldLookup
	{
		// The names that generated code writes into object literals only by their hash.
		static readonly string[] literalNames = new string[] {
			"ActiveEvents", "BoughtToday", "BuyingCooldown", "CanExpire", "CanStartEvents", "Claw", "ClawFactor", "ClawKind",
			"ClawUsed", "Condition", "CreationTime", "DefinitionId", "Duration", "EventId", "EventType", "Level", "LifeTime",
			"Lifetime", "RepeatCount", "Results", "StarterPack", "Stored", "StoredData", "Time", "TimeStart", "WisdomPoints",
			"archipelago_id", "attack", "buy_for_real_balance", "complete", "conditions", "coords", "count", "data", "dragon",
			"f", "format", "game_balance", "guild_id", "h", "health", "id", "item_id", "level", "location_id", "map_items",
			"name", "nursery_id", "real_balance", "resources", "reward_id", "rotation", "s", "skip_tutorial", "st1", "st2",
			"st3", "start_date", "t", "time", "type", "type_id", "v", "w", "x", "y"
		};

		static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>();

		static FieldLookup()
		{
			foreach (string name in literalNames)
			{
				names[hash(name)] = name;
			}
		}

		/// <summary>
		/// h = h * 223 + c over the UTF-16 code units, modulo 2^32, then the top bit cleared.
		/// </summary>
		public static int hash(string s)
		{
			unchecked
			{
				int h = 0;
				for (int i = 0; i < s.Length; i++)
				{
					h = h * 223 + s[i];
				}
				return h & 0x7fffffff;
			}
		}

		internal static void register(int hash, string name)
		{
			lock (names)
			{
				if (!names.ContainsKey(hash) && FieldLookup.hash(name) == hash)
				{
					names[hash] = name;
				}
			}
		}

		internal static string unhash(int hash)
		{
			string name;
			lock (names)
			{
				if (names.TryGetValue(hash, out name))
				{
					return name;
				}
			}
			return "#" + hash;
		}
	}
}
