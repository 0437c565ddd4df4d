// Stand-in for the game's definition base class (BaseDefinition.cs holds only the IObjectDefinition interfaces):
// the type id, the generator for sub-definitions, and the value helpers the definitions share.
using System;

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
    }

    public string TypeId { get; protected set; }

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

    public override string ToString()
    {
        return GetType().Name + " " + TypeId;
    }
}
