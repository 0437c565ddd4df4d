/// <summary>
/// An egg carried from a breeding place to another archipelago: the breeding place's record
/// (map.items.N), which the transfer service resumes on arrival.
/// </summary>
public class EggInTransferObjectModel : AObjectModel, IMovableObject
{
    public EggInTransferObjectModel(ObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, null, hash)
    {
    }

    public int? ItemToSelectId { get { return ItemId; } }

    protected override string ContextPath { get { return "map.items."; } }

    public bool CanTransferTo(string archipelagoId)
    {
        return true;
    }
}
