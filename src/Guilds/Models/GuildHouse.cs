/*
 * Holds guild search results keyed by string, a flag for whether a search has finished, and the
 * options type that describes a search.
 */
using System.Collections.Generic;
using Parsing;

namespace Guilds.Models
{
    public class GuildHouse : DataCenterModel
    {
        public GuildHouse(IServiceContainer container)
            : base(container)
        {
            GuildSearchResults = new Dictionary<string, GuildInfo>();
        }

        public Dictionary<string, GuildInfo> GuildSearchResults { get; private set; }

        public bool GuildSearchFinished { get; private set; }

        public override void Clear()
        {
            GuildSearchResults.Clear();
        }

        public class GuildSearchOptions
		{
			public GuildSearchOptions ()
			{
			}

			public int MinMembersCount {
				get; set;
			}

			public int MaxMembersCount {
				get; set;
			}

			public int MinLevelToJoin {
				get; set;
			}

			public List<GuildType> GuildTypes {
				get; set;
			}

			public bool OnlyAccessible {
				get; set;
			}

			/// <summary>
			/// Each read builds a new instance, so callers can change it without affecting later
			/// defaults. The defaults are 1 to 20 members, level 7 to join, ByRequest and Open
			/// guilds, and accessible or not.
			/// </summary>
			public static GuildSearchOptions Default
			{
				get
				{
					return new GuildSearchOptions()
					{
						MinMembersCount = 1,
						MaxMembersCount = 20,
						MinLevelToJoin = 7,
						GuildTypes = new List<GuildType>(){GuildType.ByRequest, GuildType.Open}, 
						OnlyAccessible = false
					};
				}
			}
		}
    }
}
