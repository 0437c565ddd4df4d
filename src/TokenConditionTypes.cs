// TokenConditionTypes: the type names of the token conditions (dragon_tokens.token_conditions.<id>.type).
public static class TokenConditionTypes
{
    /// <summary>A condition met by owning map items of its target type.</summary>
    public const string MapItem = "map_item";
}
