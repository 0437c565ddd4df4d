/*
 * Describes an obstacle that is cleared by dragons. It reads clean_dragons.dragons into a list of
 * DragonFilter requirements and also reads an optional reward. NeedDragons, NeedDragonsCount and
 * the indexer all read that same list. Each filter is built through the definition generator and
 * holds element, level, allowed dragon ids and substitution data for one required dragon.
 */
using System.Collections.Generic;
using Assets.Scripts.GameData.Definitions;
using Common.Models;

public class DragonObstacleDefinition : MapObjectDefinition
{
    private readonly List<DragonFilter> _filters = new List<DragonFilter>();

    public DragonObstacleDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public List<DragonFilter> NeedDragons
    {
        get { return _filters; }
    }

    public int NeedDragonsCount
    {
        get { return _filters.Count; }
    }

    /// <summary>
    /// Plain list indexing: an index outside 0 to NeedDragonsCount - 1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public DragonFilter this[int index]
    {
        get { return _filters[index]; }
    }

    public RewardDefinition Reward { get; private set; }

    private void Parse(AJSValue hash)
    {
        // Without clean_dragons nothing here is read. The rewards key is also skipped unless
        // clean_dragons contains dragons, so Reward stays null in those cases.
        if (hash.HasProperty("clean_dragons"))
        {
            var cleanDragonProp = hash.GetProperty("clean_dragons");
            if (cleanDragonProp == null)
            {
                return;
            }
            cleanDragonProp = cleanDragonProp.GetProperty("dragons");
            if (cleanDragonProp == null)
            {
                return;
            }
            if (hash.HasProperty("rewards"))
            {
                // The reward is generated with a null type id.
                Reward = _defGenerator.GenerateDefinition<RewardDefinition>(null, hash.GetProperty("rewards"));
            }
            var list = cleanDragonProp.ToList();
            foreach (var ajsValue in list)
            {
                // Filters the generator returns as null are dropped, so NeedDragonsCount counts
                // only the filters that were built.
                var filter = _defGenerator.GenerateDefinition<DragonFilter>(null, ajsValue);
                if (filter != null)
                    _filters.Add(filter);
            }
        }
    }

    /// <summary>
    /// One dragon requirement, parsed from a single entry of the dragons array. Optional fields
    /// stay null when their keys are absent.
    /// </summary>
    public class DragonFilter : BaseDefinition
    {
        public DragonFilter(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
        {
            Parse(hash);
        }

        public string Description { get; private set; }

        public int? Elements { get; private set; }
        public string[] DragonIds { get; private set; }

        public int? Level { get; private set; }

        public string SubstitutionPrefab { get; private set; }
        public string SubstitutionIcon { get; private set; }

        public GameCurrency SubstitutionCost { get; private set; }

        private void Parse(AJSValue hash)
        {
            Elements = this.ConvertToNullable<int>(hash["elems"]);
            Level = this.ConvertToNullable<int>(hash["level"]);

            if (hash.HasProperty("description"))
            {
                // Format is called with no arguments, so any literal brace in the description must
                // be doubled, or FormatException is thrown.
                Description = string.Format(hash["description"].AsString);
            }
            if (hash.HasProperty("substitution_icon"))
            {
                SubstitutionIcon = hash["substitution_icon"].AsString;
            }
            if (hash.HasProperty("substitution_view"))
            {
                SubstitutionPrefab = hash["substitution_view"].AsString;
            }
            // DragonIds stays null, not an empty array, when dragon_type_id is missing.
            if (hash.HasProperty("dragon_type_id"))
            {
                var idsList = new List<string>();
                var list = hash.GetProperty("dragon_type_id").ToList();
                foreach (var ajsValue in list)
                {
                    idsList.Add(ajsValue.AsString);
                }
                DragonIds = idsList.ToArray();
            }
            if (hash.HasProperty("substitution_cost"))
            {
                var costProp = hash.GetProperty("substitution_cost");
                // SubstitutionCost is set only when the cost value exists; otherwise it remains
                // null.
                if (costProp != null)
                    SubstitutionCost = new GameCurrency(costProp);
            }
        }
    }
}
