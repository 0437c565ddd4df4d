using System;

/// <summary>An island of the archipelago, mirroring map.islands.N; summoned once its state is built.</summary>
public class IslandObjectModel : MapObjectModel
{
    public IslandObjectModel(MapObjectDefinition definition, IServiceContainer container, AJSValue hash) : base(definition, container, hash) { }

    public new IslandDefinition Definition { get { return (IslandDefinition)mDefinition; } }

    protected override string ContextPath { get { return "map.islands."; } }

    public override bool IsVisible { get { return !mHash.HasProperty("hidden") || !mHash["hidden"].AsBool; } }

    public TimeSpan GetTimeLeft()
    {
        return TimeToNextState;
    }
}
