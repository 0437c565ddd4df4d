/*
 * Reads the layout and upgrade fields shared by map objects from a definition hash, after
 * ObjectDefinition has parsed its part. Size and obstacle type are kept as nullable ints. Flags
 * default to false and build_result defaults to an empty string. Upgrade ids, prefab and item type
 * stay null when absent. Derived types such as obstacles, farms and amplifiers run this Parse
 * before their own.
 */
using System.Collections.Generic;
using Common.Models;
using UnityEngine;
using Assets.Scripts.Gui.Dialog;

public class MapObjectDefinition : ObjectDefinition, IObjectDefinitionDescription
{

    public MapObjectDefinition(string typeId, AJSValue hash, IDefGenerator generator)
        : base(typeId, hash, generator)
    {
        Parse(hash);
    }

    public int? Width { get; private set; }
    public int? Height { get; private set; }
    public int? ObstacleType { get; private set; }
    public bool Cloneable { get; private set; }
    public bool Upgradable { get; private set; }
    public string BuildResult { get; private set; }
    public string UpgradeTypeId { get; private set; }
    public MapObjectDefinition UpgradeTypeDef { get; set; }
    public string UpgradePrefab { get; private set; }
    public string MapItemType { get; private set; }

    public List<string> UpgradeBonusDescriptions { get; private set; }

    public override InfoType InfoType { get { return InfoType.MapObject; } }

    public Vector3 DefCenterOffset
    {
        get
        {
            // Half the footprint on X and Z, with a missing size counted as 0. For example, width
            // 3 and height 4 give (1.5, 0, 2).
            return new Vector3(Width.GetValueOrDefault() / 2.0f, 0f, Height.GetValueOrDefault() / 2.0f);
        }
    }

    public bool IsRuin
    {
        // BuildResult defaults to an empty string, so this is true only when build_result is
        // present and non-empty.
        get { return BuildResult != string.Empty; }
    }


    private void Parse(AJSValue hash)
    {
        UpgradeBonusDescriptions = new List<string>();

        Width = this.ConvertToNullable<int>(hash["width"]);

        Height = this.ConvertToNullable<int>(hash["height"]);

        ObstacleType = this.ConvertToNullable<int>(hash["obstacle_type"]);

        // The && short-circuits, so a missing key gives false without reading the value.
        Upgradable = hash.HasProperty("upgradable") && hash["upgradable"].AsBool;
        BuildResult = hash.HasProperty("build_result") ? hash["build_result"].AsString : string.Empty;

        Cloneable = hash.HasProperty("cloneable") && hash["cloneable"].AsBool;

        if (hash.HasProperty("upgrade_type"))
        {
            UpgradeTypeId = hash["upgrade_type"].AsString;
        }
        if (hash.HasProperty("upgrade_prefab"))
        {
            UpgradePrefab = hash["upgrade_prefab"].AsString;
        }
        if (hash.HasProperty("map_item_type"))
        {
            MapItemType = hash["map_item_type"].AsString;
        }
        if (hash.HasProperty("updrade_bonus_desc"))
        {
            AJSValue props = hash["updrade_bonus_desc"];
            // The bonus descriptions are read as an array of strings, and the list is left empty
            // when the key is absent.
            foreach (AJSValue prop in props.ToList())
            {
                UpgradeBonusDescriptions.Add(prop.AsString);
            }
        }
    }
}
