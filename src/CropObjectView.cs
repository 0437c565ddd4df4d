using UnityEngine;

/// <summary>A crop growing on a farm: its game instance stands on the farm's crop targets.</summary>
public class CropObjectView : ObjectView<CropObjectModel>
{
    public CropObjectView(CropObjectModel model, IServiceContainer container) : base(model, container)
    {
    }

    public FarmMapObjectView Farm { get; private set; }

    /// <summary>Places the crop under the farm's instance, once both exist.</summary>
    public void SetFarm(FarmMapObjectView farm)
    {
        Farm = farm;
        WhenInstantiated(() =>
        {
            if (farm.GameInstance == null)
                return;
            GameInstance.transform.parent = farm.GameInstance.transform;
            GameInstance.transform.localPosition = Vector3.zero;
        });
    }

    protected override void InitDone()
    {
        base.InitDone();
        FarmMapObjectView farm = Use<IMapView>().GetView(Model.LocationId) as FarmMapObjectView;
        if (farm != null)
            SetFarm(farm);
    }
}
