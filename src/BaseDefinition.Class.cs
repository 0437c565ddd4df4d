// Definition base class (BaseDefinition.cs holds only the IObjectDefinition interfaces):
// the type id, the generator for sub-definitions, and the value helpers the definitions share.
using System;
using System.Collections.Generic;
using System.Linq;

public class BaseDefinition : IDefinition
{
    /// <summary>The key of a section's lowest app version; a section without it is open to every build.</summary>
    public const string ACCESSIBLE_VERSION = "accessible_version";

    protected IDefGenerator _defGenerator;

    public BaseDefinition()
    {
    }

    public BaseDefinition(string typeId, AJSValue hash, IDefGenerator generator)
    {
        TypeId = typeId;
        _defGenerator = generator;
        if (hash == null)
            return;
        Category = hash.HasProperty("category") ? hash["category"].AsString : null;
        Filter = hash.HasProperty("filter") ? hash["filter"].AsString : null;
        TryingKeepingSelectedTab = hash.HasProperty("trying_keeping_selected_tab") && hash["trying_keeping_selected_tab"].AsBool;
        LookingDescendingSelectedTab = hash.HasProperty("looking_descending_selected_tab") && hash["looking_descending_selected_tab"].AsBool;
        Weight = hash.HasProperty("weight") ? hash["weight"].AsInt : 0;
    }

    public BaseDefinition(string typeId)
    {
        TypeId = typeId;
    }

    /// <summary>A definition made in code (a shop entry): type id, shop filter and sort weight.</summary>
    public BaseDefinition(string typeId, string filter, int weight)
    {
        TypeId = typeId;
        Filter = filter;
        Weight = weight;
    }

    public string TypeId { get; protected set; }

    /// <summary>The shop category (category), as MarketCategories names them; null off the shop.</summary>
    public string Category { get; protected set; }

    /// <summary>The packs filter the shop's present button opens (filter).</summary>
    public string Filter { get; protected set; }

    /// <summary>The sort weight in shop lists (weight).</summary>
    public int Weight { get; protected set; }

    /// <summary>The shop stays on the open tab when it lists the item.</summary>
    public bool TryingKeepingSelectedTab { get; protected set; }

    /// <summary>The shop looks for the item from a category's last tab.</summary>
    public bool LookingDescendingSelectedTab { get; protected set; }

    public static Version ParseAccessibleVersion(AJSValue hash)
    {
        if (hash == null || !hash.HasProperty(ACCESSIBLE_VERSION))
            return new Version(0, 0);
        return Version.Parse(hash[ACCESSIBLE_VERSION].AsString);
    }

    /// <summary>Null for a missing or null value, else the value read as T.</summary>
    public T? ConvertToNullable<T>(AJSValue value) where T : struct
    {
        if (value == null || value.IsNull)
            return null;
        return value.As<T>();
    }

    public List<int> ConvertToIntList(List<AJSValue> values)
    {
        return values.Select(v => v.AsInt).ToList();
    }

    public override string ToString()
    {
        return GetType().Name + " " + TypeId;
    }
}
