/// <summary>An object view whose model has the type T.</summary>
public class ObjectView<T> : ObjectView where T : class, IObjectModel
{
   protected new T _model;

   public ObjectView(T model, IServiceContainer container) : base(model, container)
   {
      _model = model;
   }

   public new T Model
   {
      get { return _model; }
   }
}
