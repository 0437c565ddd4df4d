// Hatch tool ("hatch"): its target is an egg whose time is over; a tap on a habitat the dragon can live in (DragonPlacingToolHelper) hatches it there with a new name.
using System.Collections.Generic;

public class HatchTool : AToolBase
{
    private DragonObjectModel mEgg;

    public HatchTool(IServiceContainer container) : base(container)
    {
    }

    public override string Name { get { return Constants.HATCH_TOOL; } }

    public override bool CancelsWhenDisabled { get { return false; } }

    public override bool CapturedDrag { get { return false; } }

    public override void SetTarget(object target)
    {
        mEgg = target as DragonObjectModel;
    }

    public override void ResetTarget()
    {
        mEgg = null;
    }

    /// <summary>A tap on any other object leaves the tool waiting for a habitat.</summary>
    public override void OnClick(MouseProxyEvent e)
    {
        DataCenter dataCenter = (DataCenter)_container.Use<IDataCenter>();
        HabitatMapObjectView habitat = e.TargetView as HabitatMapObjectView;
        if (mEgg == null || !DragonPlacingToolHelper.FindEffectItems(dataCenter, (MapView)_container.Use<IMapView>(), mEgg).Contains(habitat))
            return;
        _container.Use<ISharedController>().OnAction("hatch_dragon", new Dictionary<string, object>
        {
            { "item_id", mEgg.ItemId }, { "location_id", habitat.Model.ItemId }, { "name", dataCenter.GameObjectsProxy.Names.GenerateName(mEgg.TypeId) }
        });
        mEgg = null;
        ToolDone(true);
    }

    public override void OnRelease(MouseProxyEvent e)
    {
    }

    public override bool Confirm()
    {
        return false;
    }

    public override void Cancel()
    {
        mEgg = null;
    }
}
