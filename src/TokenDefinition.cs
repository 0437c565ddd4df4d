// TokenDefinition: one dragon token (dragon_tokens.tokens.tokens.<id>): its group, bonuses and conditions.
using System.Collections.Generic;

public class TokenDefinition : BaseDefinition
{
    /// <summary>
    /// Fields that are absent stay null for the strings and become empty lists for the ids.
    /// </summary>
    public TokenDefinition(AJSValue hash)
    {
        dragonGroupID = hash.HasProperty("dragon_group_id") ? hash["dragon_group_id"].AsString : null;
        description = hash.HasProperty("description") ? hash["description"].AsString : null;
        bonusesID = new List<string>();
        if (hash.HasProperty("bonuses_id"))
            foreach (var v in hash["bonuses_id"].ToList())
                bonusesID.Add(v.AsString);
        conditionsID = new List<string>();
        if (hash.HasProperty("conditions_id"))
            foreach (var v in hash["conditions_id"].ToList())
                conditionsID.Add(v.AsString);
    }

    public string dragonGroupID { get; private set; }
    public string description { get; private set; }
    public List<string> bonusesID { get; private set; }
    public List<string> conditionsID { get; private set; }

    /// <summary>
    /// Returns the first bonus id, or null when there are none; any further ids are available only
    /// through bonusesID.
    /// </summary>
    public string BonuseID
    {
        get { return bonusesID.Count > 0 ? bonusesID[0] : null; }
    }
}
