/*
 * Builds, from all definitions, the list of object type ids the market should show for the player,
 * plus a per-category index of the same ids. Init only appends and never clears, so calling it
 * twice on one instance duplicates entries.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Common
{
    public class MarketDataWrapper
    {
        public readonly List<string> mMarketElementsTypeIds = new List<string>();
        public readonly Dictionary<string, List<string>> mItemsTypeIdsByCategory = new Dictionary<string, List<string>>();

        public void Init(Definitions _definitions, PlayerModel _palyerModel)
        {
            foreach (BaseDefinition bd in _definitions.Defs)
            {
                if (bd == null)
                {
                    continue;
                }
                ObjectDefinition definition = bd as ObjectDefinition;
                if (definition != null)
                {
                    // Definitions that MarketHelper rejects for this player are left out of both
                    // collections.
                    if (!MarketHelper.CheckForShow(_palyerModel, definition))
                    {
                        continue;
                    }
                    mMarketElementsTypeIds.Add(bd.TypeId);

                    string category = bd.Category;
                    // An item without a category still goes into the flat list but into no
                    // category bucket.
                    if (category != null)
                    {
                        if (!mItemsTypeIdsByCategory.ContainsKey(category))
                        {
                            mItemsTypeIdsByCategory.Add(category, new List<string>());
                        }
                        mItemsTypeIdsByCategory[category].Add(bd.TypeId);
                    }
                }
            }
        }
    }
}
