// TokenConditionDefinition: one token condition (dragon_tokens.token_conditions.<id>).
public class TokenConditionDefinition
{
    public TokenConditionDefinition(AJSValue hash)
    {
        // Missing string keys yield null.
        type = hash.HasProperty("type") ? hash["type"].AsString : null;
        targetID = hash.HasProperty("target_id") ? hash["target_id"].AsString : null;
        // Unlike the strings, count is read without a HasProperty check; a null value gives 0.
        count = hash["count"].IsNull ? 0 : hash["count"].AsInt;
    }

    public string type { get; private set; }
    public string targetID { get; private set; }
    public int count { get; private set; }
}
