/*
 * Shows the nursery on the map, opens its screen once initialized, turns its two named effects on
 * and off, and seats each egg or baby dragon view at the nursery's effect point. Effect and dragon
 * changes run through WhenInstantiated. RestoreDragons walks the model's dragon ids and re-seats
 * every initialized dragon view the map view holds.
 */
using System;
using UnityEngine;

/// <summary>The nursery on the map: its eggs and hatched dragons, with egg and growth effects.</summary>
public class NurseryMapObjectView : DragonLocationView<NurseryMapObjectModel>
{
    private const string EGG_EFFECT = "EggEffect";
    private const string GROWTH_EFFECT = "GrowthEffect";

    public event Action OnViewEffectsCreated;

    public NurseryMapObjectView(NurseryMapObjectModel model, IServiceContainer container) : base(model, container)
    {
    }

    public override void ShowScreen()
    {
        if (!Initialized)
            return;
        GuiManager.I.ShowScreen<ScreenNurseryMediator>().Init(this);
    }

    protected override void CreateGameViewEffects()
    {
        // Base runs first, so the effects exist by the time OnViewEffectsCreated listeners run.
        base.CreateGameViewEffects();
        if (OnViewEffectsCreated != null)
            OnViewEffectsCreated();
    }

    public void SetEggEffect(bool enabled)
    {
        SetEffect(EGG_EFFECT, enabled);
    }

    public void SetGrowthEffect(bool enabled)
    {
        SetEffect(GROWTH_EFFECT, enabled);
    }

    /// <summary>Shows or hides a named effect at the effect point, once the nursery is instantiated.</summary>
    private void SetEffect(string effectId, bool enabled)
    {
        WhenInstantiated(() =>
        {
            // Enabling twice adds nothing, and disabling an absent effect does nothing. The entry
            // is removed even when its effect object is already gone.
            if (enabled && !_viewEffects.ContainsKey(effectId))
            {
                GameObject effect = CreateEffect(effectId);
                _viewEffects.Add(effectId, effect.GetComponent<ViewStateEffectManager>());
            }
            else if (!enabled && _viewEffects.ContainsKey(effectId))
            {
                if (_viewEffects[effectId] != null)
                    UnityEngine.Object.Destroy(_viewEffects[effectId].gameObject);
                _viewEffects.Remove(effectId);
            }
        });
    }

    /// <summary>Eggs and babies stay in the nursery: each one's view is seated here again.</summary>
    public override void SetDragon(DragonObjectView dragon)
    {
        WhenInstantiated(() =>
        {
            // The base placement is not used. Without a game instance or effect point the dragon
            // is left where it is, and every seated dragon lands at the same local origin.
            if (dragon.GameInstance == null || EffectPoint == null)
                return;
            dragon.GameInstance.transform.parent = EffectPoint;
            dragon.GameInstance.transform.localPosition = Vector3.zero;
        });
    }

    public void RestoreDragons(MapView mapView)
    {
        foreach (int dragonId in Model.DragonsId)
        {
            DragonObjectView dragon = mapView.GetView(dragonId) as DragonObjectView;
            // Ids with no view, a view that is not a dragon, or an uninitialized dragon are
            // skipped.
            if (dragon != null && dragon.Initialized)
                SetDragon(dragon);
        }
    }
}
