// IslandDefinition: an island (a map item with squares): its squares, the items it starts with, where it lies.
using System.Collections.Generic;
using UnityEngine;

public class IslandDefinition : MapObjectDefinition
{
    public IslandDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Squares = new List<string>();
        foreach (var square in hash["squares"].ToList())
            Squares.Add(square.IsString ? square.AsString : square.ToString());
        Items = new List<IslandItemDefinition>();
        if (hash.HasProperty("items"))
            foreach (var item in hash["items"].ToList())
                Items.Add(generator.GenerateDefinition<IslandItemDefinition>(null, item));
        if (hash.HasProperty("position"))
            Position = new Vector2((float)hash["position"]["x"].AsNumber, (float)hash["position"]["y"].AsNumber);
    }

    /// <summary>The island's corner on the map (position {x, y}).</summary>
    public Vector2 Position { get; private set; }

    /// <summary>The middle of the island's area: its position plus half its width and height.</summary>
    public Vector2 Center
    {
        get { return Position + new Vector2(Width.GetValueOrDefault() / 2f, Height.GetValueOrDefault() / 2f); }
    }

    public List<string> Squares { get; private set; }
    public List<IslandItemDefinition> Items { get; private set; }
}
