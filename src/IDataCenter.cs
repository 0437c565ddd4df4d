/*
 * Central access point to the game's models and definitions. It exposes the object pool,
 * definitions, player, tutorial, quest, guild, map and other models as properties, and only
 * BuyWealthHandler can also be set. Implementations are resettable model services. Clear takes a
 * room-switch flag, and the data center can find the archipelago that holds a given island
 * definition.
 */
using DorraLin.DragonLands.EventManager.Models;
using Guilds.Models;
using LibraryUpgrades.Models;

public interface IDataCenter : IResettable, IModelService, IServiceBase
{
    IGameObjectsPool ModelsPool { get; }
    Definitions Definitions { get; }
    IPlayerModel PlayerModel { get; }
    IBuyWealth BuyWealthHandler { get; set; }
    IAdsModel UnityAds { get; }
    TutorialModel TutorialModel { get; }
    MapObstaclesModel MapObstaclesProxy { get; }
    OptionsModel OptionsModel { get; }
    ArchipelagosIndexModel ArchipelagosIndex { get; }
    QuestModel QuestModel { get; }
    TokensModel Tokens { get; }
    AchievementsModel AchievementsModel { get; }
    ISharedController ActionDispatcher { get; }
    ForgeStorageModel ForgeStorage { get; }
    ICraftableArmors CraftableArmors { get; }
    GuildModel Guild { get; }
    GlobalGuildModel GlobalGuild { get; }
    Events Events { get; }
    MapModel MapProxy { get; }
    GameObjectsModel GameObjectsProxy { get; }
    WorldBoundsModel WorldBoundsProxy { get; }

    void Clear(bool switchRoom);
    Library Library { get; }
    IArchipelagoDefinition GetArchipelagForIsland(IIslandDefinition island);
}
