/// <summary>
/// Map object definition that adds no fields; its empty Parse reads nothing beyond what the base
/// constructor handles.
/// </summary>
public class DLFTrainingCenterDefinition : MapObjectDefinition
{
    public DLFTrainingCenterDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    private void Parse(AJSValue hash) 
    {
    }
}
