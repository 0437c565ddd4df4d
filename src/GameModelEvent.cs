/// <summary>Tells which item of a model was created or removed.</summary>
public class GameModelEvent
{
    public GameModelEvent(int id)
    {
        Id = id;
    }

    public GameModelEvent(IObjectModel model) : this(model.ItemId)
    {
        Model = model;
    }

    public int Id { get; private set; }
    public IObjectModel Model { get; private set; }
}
