/*
 * Declares models for objects placed on the map and for objects that can move between
 * archipelagos. Both extend IObjectModel with ticking and speed-up support. The map model adds
 * position, rotation and grid bounds, upgrade timing with started and complete events, quest hint
 * settings, click parameters and archipelago transfer checks.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using UnityEngine;

/// <summary>
/// A movable object needs only a selection target and a per-archipelago transfer check.
/// </summary>
public interface IMovableObject : IObjectModel, ITickable, ISpeedUpCompatible {
    int? ItemToSelectId { get; }

    bool CanTransferTo(string archipelagoId);
}

public interface IMapObjectModel : IObjectModel, ITickable, ISpeedUpCompatible {
    event Action<MapObjectModelEvent> OnRotationChanged;
    event Action<MapObjectModelEvent> OnCoordsChanged;
    event Action<MapObjectModelEvent> OnUpgradeStarted;
    event Action<MapObjectModelEvent> OnUpgradeComplete;
    bool HasOnClickAction { get; }
    Vector3 Position { get; }
    int Rotation { get; set; }
    long UpgradeStartDate { get; }
    long UpgradeExpiresDate { get; }
    MapRect GridBounds { get; }
    bool NeedQuestHint { get; set; }
    QuestHintCases QuestHintCases { get; set; }
    MapObjectDefinition Definition {
        get;
    }
    bool IsBlocked { get; }
    int? ItemToSelectId { get; }
    Dictionary<string, object> QuestServiceParams { get; }
    IQuestHintPool QuestHintPool { get; }

    Dictionary<string, object> GetClickParams(IGameObjectsPool model);
    /// <summary>
    /// The context property name arrives already split into parts, with its value as an AJSValue.
    /// </summary>
    void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue);
    GameCurrency CalculateSpeedUpCost();
    bool IsInUpgradableState();
    bool IsUpgrading();
    bool CanTransferTo(string archipelagoId);
    MapRect GetFoundFreeSpace(string archipelagoId);
}
