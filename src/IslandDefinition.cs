// Stand-in for the game's IslandDefinition: an island (a map item with squares): its squares and the items it starts with.
using System.Collections.Generic;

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
    }

    public List<string> Squares { get; private set; }
    public List<IslandItemDefinition> Items { get; private set; }
}
