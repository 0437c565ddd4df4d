/*
 * Keeps a map building's position, rotation and upgrade times in step with server data. Parse
 * reads the initial record, and HandleContextEvent applies later changes and raises the matching
 * events for views. GridBounds turns the definition's size and the rotation into a grid footprint,
 * which the free-space search also uses. Upgrade state, speed-up cost and upgradability are all
 * derived by comparing the upgrade times with Now.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using UnityEngine;

/// <summary>
/// A building on the map, mirroring the server's map.items.N record: {item_id, type_id, coords{x,y},
/// rotation, state{state_id, start_time, duration}, upgrade{start_time, duration}}. Later changes under
/// map.items.N come through HandleContextEvent (the dispatcher hands the whole path).
/// </summary>
public class MapObjectModel : AObjectModel, IMapObjectModel, IMovableObject
{
    protected readonly MapObjectDefinition mDefinition;
    private int mRotation;
    /// <summary>
    /// The map's x goes to x and its y goes to z, while the height y is always 0.
    /// </summary>
    private Vector3 mPosition;

    public MapObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, null, hash)
    {
        mDefinition = definition;
    }

    public event Action<MapObjectModelEvent> OnRotationChanged;
    public event Action<MapObjectModelEvent> OnCoordsChanged;
    public event Action<MapObjectModelEvent> OnUpgradeStarted;
    public event Action<MapObjectModelEvent> OnUpgradeComplete;

    public long UpgradeStartDate { get; private set; }
    public long UpgradeExpiresDate { get; private set; }
    public MapObjectDefinition Definition { get { return mDefinition; } }
    public Vector3 Position { get { return mPosition; } }
    public int Rotation
    {
        get { return mRotation; }
        // Raises OnRotationChanged on every set, even when the value is the same. Parse writes
        // mRotation directly and raises nothing.
        set { mRotation = value; Raise(OnRotationChanged); }
    }
    public MapRect GridBounds
    {
        get
        {
            // A definition with no width or height gives 0 for it.
            int w = mDefinition.Width.GetValueOrDefault(), h = mDefinition.Height.GetValueOrDefault();
            // Odd rotations swap the sides. A 3x2 building at rotation 1 covers 2x3 cells from its
            // position.
            return mRotation % 2 == 1 ? new MapRect((int)mPosition.x, (int)mPosition.z, h, w) : new MapRect((int)mPosition.x, (int)mPosition.z, w, h);
        }
    }
    public virtual bool HasOnClickAction { get { return false; } }
    public bool NeedQuestHint { get; set; }
    public QuestHintCases QuestHintCases { get; set; }
    public virtual int? ItemToSelectId { get { return ItemId; } }
    public Dictionary<string, object> QuestServiceParams { get { return new Dictionary<string, object> { { "item_id", ItemId } }; } }
    public IQuestHintPool QuestHintPool { get { return Container.IsRegistred<IQuestHintPool>() ? Container.Use<IQuestHintPool>() : null; } }

    protected override string ContextPath { get { return "map.items."; } }

    public override void Parse(AJSValue hash)
    {
        base.Parse(hash);
        // Only keys present in the record are read, so absent fields keep their earlier values.
        if (Has(hash, "coords"))
            mPosition = new Vector3(hash["coords"]["x"].AsInt, 0, hash["coords"]["y"].AsInt);
        if (Has(hash, "rotation"))
            mRotation = hash["rotation"].AsInt;
        if (Has(hash, "upgrade"))
        {
            long start, expires;
            ReadTimes(hash["upgrade"], out start, out expires);
            UpgradeStartDate = start;
            UpgradeExpiresDate = expires;
        }
    }

    /// <summary>
    /// splitPropertyName is the whole path: map.items.N[.field...]; the record under map.items.N is
    /// re-read from the changed part.
    /// </summary>
    public override void HandleContextEvent(string[] splitPropertyName, AJSValue propertyValue)
    {
        base.HandleContextEvent(splitPropertyName, propertyValue);
        // The path must reach at least the field, as in ["map", "items", "7", "rotation"], whose
        // index 3 is "rotation". Shorter paths and null values are handled only by the base class.
        if (splitPropertyName.Length < 4 || propertyValue == null)
            return;
        switch (splitPropertyName[3])
        {
            case "coords":
                // Only a whole, non-null coords object moves the building. Deeper paths such as
                // coords.x are ignored.
                if (splitPropertyName.Length == 4 && !propertyValue.IsNull)
                {
                    mPosition = new Vector3(propertyValue["x"].AsInt, 0, propertyValue["y"].AsInt);
                    Raise(OnCoordsChanged);
                }
                break;
            case "rotation":
                // A null rotation resets to 0 through the property, so OnRotationChanged still
                // fires.
                Rotation = propertyValue.IsNull ? 0 : propertyValue.AsInt;
                break;
            case "upgrade":
                if (splitPropertyName.Length != 4)
                    break;
                if (propertyValue.IsNull)
                {
                    // A removed upgrade record clears both times, which makes IsUpgrading false,
                    // and reports completion.
                    UpgradeStartDate = UpgradeExpiresDate = 0;
                    Raise(OnUpgradeComplete);
                }
                else
                {
                    long start, expires;
                    ReadTimes(propertyValue, out start, out expires);
                    UpgradeStartDate = start;
                    UpgradeExpiresDate = expires;
                    Raise(OnUpgradeStarted);
                }
                break;
        }
    }

    protected void Raise(Action<MapObjectModelEvent> handler)
    {
        if (handler != null)
            handler(new MapObjectModelEvent(this));
    }

    public Dictionary<string, object> GetClickParams(IGameObjectsPool model)
    {
        return new Dictionary<string, object> { { "item_id", ItemId } };
    }

    public GameCurrency CalculateSpeedUpCost()
    {
        // While an upgrade runs, the remaining time is divided by 3600 and rounded up; 5400
        // remaining gives 2. Otherwise the cost is BuyNextStateCost.
        return GameCurrency.FromRealBalance(UpgradeExpiresDate > Now ? (long)Math.Ceiling((UpgradeExpiresDate - Now) / 3600.0) : BuyNextStateCost);
    }

    public bool IsInUpgradableState()
    {
        // Needs an upgrade type in the definition and no running upgrade or processing.
        return mDefinition.UpgradeTypeDef != null && !IsUpgrading() && !IsProcessing();
    }

    public bool IsUpgrading()
    {
        // An expiry in the past, or the 0 left after completion, counts as not upgrading.
        return UpgradeExpiresDate > Now;
    }

    public virtual bool CanTransferTo(string archipelagoId)
    {
        return GetFoundFreeSpace(archipelagoId) != null;
    }

    public MapRect GetFoundFreeSpace(string archipelagoId)
    {
        // Uses the rotated footprint, so the search looks for space of the size the building
        // actually covers.
        MapRect size = GridBounds;
        object rect = global::haxe.root.globals.context.map.findFreeSpaceForRect(archipelagoId, size.Width, size.Height);
        // No free rectangle on that archipelago gives null, which CanTransferTo reads as false.
        if (rect == null)
            return null;
        return new MapRect(Field(rect, "x"), Field(rect, "y"), Field(rect, "w"), Field(rect, "h"));
    }

    private static int Field(object o, string name)
    {
        // Reads a field of the returned object and converts it to int through the runtime.
        return global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(o, name));
    }
}
