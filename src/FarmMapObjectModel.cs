/// <summary>A farm; CropId is the crop growing on it (map.items.N.crop_id), 0 when none.</summary>
public class FarmMapObjectModel : MapObjectModel
{
    public FarmMapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash)
    {
    }

    public int CropId { get; private set; }

    /// <summary>A crop grows on the farm and its growing state has run out (it can be collected).</summary>
    public bool CropIsGrown
    {
        get
        {
            if (CropId == 0)
                return false;
            IObjectModel crop = Container.Use<IDataCenter>().ModelsPool.GetObjectModel(CropId);
            return crop != null && crop.TimeToNextState <= System.TimeSpan.Zero;
        }
    }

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
