/// <summary>A farm; CropId is the crop growing on it (map.items.N.crop_id), 0 when none.</summary>
public class FarmMapObjectModel : MapObjectModel
{
    public FarmMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash)
    {
    }

    public int CropId { get; private set; }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        CropId = hash.HasProperty(Constants.CropId) && !hash[Constants.CropId].IsNull ? hash[Constants.CropId].AsInt : 0;
    }

    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
        if (splitPropertyName.Length == 4 && splitPropertyName[3] == Constants.CropId)
            CropId = propertyValue.IsNull ? 0 : propertyValue.AsInt;
    }
}
