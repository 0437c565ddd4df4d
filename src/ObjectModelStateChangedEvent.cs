/// <summary>
/// Event for an object model whose state changed, which also records the id of the state the model
/// held before.
/// </summary>
public class ObjectModelStateChangedEvent : ObjectModelEvent
{
    protected int mPreviousStateId;
    public ObjectModelStateChangedEvent(IObjectModel _model, int _previousStateId)
        : base(_model)
    {
        mPreviousStateId = _previousStateId;
    }

    public int PreviousStateId
    {
        get { return mPreviousStateId; }
    }
}
