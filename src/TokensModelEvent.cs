/// <summary>
/// Event object that carries a TokensModel, set once at construction.
/// </summary>
public class TokensModelEvent
{
    public TokensModelEvent(TokensModel model)
    {
        Model = model;
    }

    public TokensModel Model { get; private set; }
}
