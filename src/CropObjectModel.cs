/// <summary>A crop growing on a farm, mirroring map.crops.N: {item_id, type_id, location_id, state}.</summary>
public class CropObjectModel : AObjectModel
{
    /// <summary>
    /// The definition and the hash go to the base constructor, with null as its third argument.
    /// </summary>
    public CropObjectModel(CropDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, null, hash)
    {
    }

    public CropDefinition Definition { get { return GetDefinition<CropDefinition>(); } }
    public int LocationId { get; private set; }

    protected override string ContextPath { get { return "map.crops."; } }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        // A crop with no location_id gets 0.
        LocationId = Has(hash, "location_id") ? hash["location_id"].AsInt : 0;
    }
}
