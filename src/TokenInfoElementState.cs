/// <summary>
/// Whether a token info element shows a simple token or a map item token.
/// </summary>
public enum TokenInfoElementState
{
    SimpleToken, MapItemToken
}
