// TokenBonusDefinition: one token bonus (dragon_tokens.token_bonuses.<id>).
public class TokenBonusDefinition
{
    public TokenBonusDefinition(AJSValue hash)
    {
        // A missing key yields null instead of an error; the same holds for description.
        type = hash.HasProperty("type") ? hash["type"].AsString : null;
        description = hash.HasProperty("description") ? hash["description"].AsString : null;
    }

    public string type { get; private set; }
    public string description { get; private set; }
}
