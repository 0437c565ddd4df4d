// TokenMapDefinition: one token map entry (dragon_tokens.tokens_map.<id>): which bonus type maps to which market filter.
public class TokenMapDefinition
{
    public TokenMapDefinition(string id, AJSValue hash)
    {
        Id = id;
        TokenBonusType = hash.HasProperty("token_bonus_type") ? hash["token_bonus_type"].AsString : null;
        FilterType = hash.HasProperty("filter_type") ? hash["filter_type"].AsString : null;
    }

    public string Id { get; private set; }
    public string TokenBonusType { get; private set; }
    public string FilterType { get; private set; }
}
