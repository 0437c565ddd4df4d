/*
 * Turns a definition and its server record into a model. Dragons and crops are checked first, then
 * map definitions are matched against an ordered list of definition types. Any map definition not
 * in the list gets a plain MapObjectModel, and every model gets this service's Container.
 */
using System;
using System.Collections.Generic;
using GameData.Models.Map;

/// <summary>
/// Makes the model of a map item, island, dragon or crop from its definition's kind and the
/// server's record. Kinds are tested most derived first.
/// </summary>
public class ObjectModelFactory : ServiceBase, IObjectModelFactory
{
    /// <summary>
    /// The loop takes the first type the definition is an instance of, so a definition deriving
    /// from two listed types gets the model of whichever is listed first.
    /// </summary>
    private static readonly List<KeyValuePair<Type, Func<MapObjectDefinition, IServiceContainer, AJSValue, MapObjectModel>>> Kinds =
        new List<KeyValuePair<Type, Func<MapObjectDefinition, IServiceContainer, AJSValue, MapObjectModel>>>
        {
            Kind<HabitatDefinition>((d, c, h) => new HabitatMapObjectModel(d, c, h)),
            Kind<StorageDefinition>((d, c, h) => new StorageMapObjectModel(d, c, h)),
            Kind<FarmDefinition>((d, c, h) => new FarmMapObjectModel(d, c, h)),
            Kind<ForgeDefinition>((d, c, h) => new ForgeMapObjectModel(d, c, h)),
            Kind<SmelteryDefinition>((d, c, h) => new SmelteryMapObjectModel(d, c, h)),
            Kind<NurseryDefinition>((d, c, h) => new NurseryMapObjectModel(d, c, h)),
            Kind<BreedingPlaceDefinition>((d, c, h) => new BreedingPlaceMapObjectModel(d, c, h)),
            Kind<EvolutionTempleDefinition>((d, c, h) => new EvolutionTempleMapObjectModel(d, c, h)),
            Kind<GuildHouseDefinition>((d, c, h) => new GuildHouseMapObjectModel(d, c, h)),
            Kind<DLFTrainingCenterDefinition>((d, c, h) => new DLFTrainingCenterMapObjectModel(d, c, h)),
            Kind<DragonQuestObstacleDefinition>((d, c, h) => new DragonQuestObstacleMapObjectModel(d, c, h)),
            Kind<DragonObstacleDefinition>((d, c, h) => new DragonObstacleMapObjectModel(d, c, h)),
            Kind<ObstacleDefinition>((d, c, h) => new ObstacleMapObjectModel(d, c, h)),
            Kind<IslandDefinition>((d, c, h) => new IslandObjectModel(d, c, h)),
        };

    /// <summary>
    /// Pairs the definition type T with its constructor, so the list reads as one line per kind.
    /// </summary>
    private static KeyValuePair<Type, Func<MapObjectDefinition, IServiceContainer, AJSValue, MapObjectModel>> Kind<T>(Func<MapObjectDefinition, IServiceContainer, AJSValue, MapObjectModel> make)
    {
        return new KeyValuePair<Type, Func<MapObjectDefinition, IServiceContainer, AJSValue, MapObjectModel>>(typeof(T), make);
    }

    public IObjectModel Create(ObjectDefinition def, AJSValue value)
    {
        if (def is DragonDefinition)
            return new DragonObjectModel((DragonDefinition)def, Container, value);
        if (def is CropDefinition)
            return new CropObjectModel((CropDefinition)def, Container, value);
        MapObjectDefinition mapDef = def as MapObjectDefinition;
        // Anything that is not a dragon, crop or map definition throws NotSupportedException.
        if (mapDef == null)
            throw new NotSupportedException("No model for definition " + def.TypeId);
        // Example: an unlisted definition class deriving from FarmDefinition matches the
        // FarmDefinition entry and gets a FarmMapObjectModel.
        foreach (var kind in Kinds)
            if (kind.Key.IsInstanceOfType(def))
                return kind.Value(mapDef, Container, value);
        // Reached only by map definitions that match no listed type.
        return new MapObjectModel(mapDef, Container, value);
    }
}
