/// <summary>A map object view whose model has the type T.</summary>
public class MapObjectView<T> : MapObjectView where T : MapObjectModel
{
    public MapObjectView(T model, IServiceContainer container) : base(model, container)
    {
    }

    public new T Model
    {
        get { return (T)mModel; }
    }
}
