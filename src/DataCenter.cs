// DataCenter: the service that holds the client's models of the storage (player, map, game
// objects, quests, tokens, guild, events, library, ...), created by the boot and registered in the container.
using Assets.Scripts.Common.Managers;
using DorraLin.DragonLands.EventManager.Models;
using Guilds.Models;
using LibraryUpgrades.Models;

public class DataCenter : ServiceBase, IDataCenter
{
    private readonly Definitions _definitions;

    /// <summary>The boot's form: registers the data center in Locator.Container, which creates the models.</summary>
    public DataCenter(IContextEventDispatcher contextEvents, Definitions definitions, ISharedController controller, ICommonListener actionListener)
    {
        _definitions = definitions;
        Locator.Container.RegisterInstance<IDataCenter>(this);
    }

    public IGameObjectsPool ModelsPool { get; private set; }
    public Definitions Definitions { get { return _definitions; } }
    public IPlayerModel PlayerModel { get; private set; }

    public IBuyWealth BuyWealthHandler { get; set; }
    /// <summary>Nothing reads the ads model.</summary>
    public IAdsModel UnityAds { get; private set; }
    public TutorialModel TutorialModel { get; private set; }
    public MapObstaclesModel MapObstaclesProxy { get; private set; }
    public OptionsModel OptionsModel { get; private set; }
    public ArchipelagosIndexModel ArchipelagosIndex { get; private set; }
    public QuestModel QuestModel { get; private set; }
    public TokensModel Tokens { get; private set; }
    public AchievementsModel AchievementsModel { get; private set; }
    public ISharedController ActionDispatcher { get { return Use<ISharedController>(); } }
    public ForgeStorageModel ForgeStorage { get; private set; }
    /// <summary>Nothing reads the craftable armors.</summary>
    public ICraftableArmors CraftableArmors { get; private set; }
    public GuildModel Guild { get; private set; }
    public GlobalGuildModel GlobalGuild { get; private set; }
    public Events Events { get; private set; }
    public Library Library { get; private set; }

    public MapModel MapProxy { get; private set; }
    public GameObjectsModel GameObjectsProxy { get; private set; }
    public WorldBoundsModel WorldBoundsProxy { get; private set; }

    public override void OnContainerSet()
    {
        base.OnContainerSet();
        IServiceContainer container = Container;
        if (!container.IsRegistred<IObjectModelFactory>())
            container.RegisterType<IObjectModelFactory, ObjectModelFactory>();
        if (!container.IsRegistred<INavigationService>())
            container.RegisterType<INavigationService, NavigationServiceHolder>();
        IContextEventDispatcher dispatcher = Use<IContextEventDispatcher>();

        OptionsModel = new OptionsModel(container);
        ArchipelagosIndex = new ArchipelagosIndexModel(container);
        MapProxy = new MapModel(container, _definitions, ArchipelagosIndex);
        dispatcher.AddHandler("map", MapProxy, true);
        WorldBoundsProxy = new WorldBoundsModel(_definitions, MapProxy.CellSize);
        GameObjectsProxy = new GameObjectsModel(container, _definitions, (ObjectModelFactory)Use<IObjectModelFactory>(), WorldBoundsProxy);
        dispatcher.AddHandler("map", GameObjectsProxy, true);
        ModelsPool = new GameObjectsPool(MapProxy, GameObjectsProxy);
        PlayerModel = new PlayerModel(container);
        TutorialModel = new TutorialModel(container);
        QuestModel = new QuestModel(container);
        Tokens = new TokensModel(container);
        MapObstaclesProxy = new MapObstaclesModel();
        AchievementsModel = new AchievementsModel();
        ForgeStorage = new ForgeStorageModel();
        GlobalGuild = new GlobalGuildModel();
        Guild = new GuildModel(container);
        dispatcher.AddHandler("guild", Guild);
        dispatcher.AddHandler("guild_local", Guild);
        Events = new Events(container);
        dispatcher.AddHandler("events", Events);
        Library = new Library(container);
        // A rate-us listener for this player's level-ups (a reload makes a new data center and player).
        container.UnRegister<Assets.Scripts.Common.Services.IRateUsShowSerivce>();
        container.RegisterType<Assets.Scripts.Common.Services.IRateUsShowSerivce, RateUsShowSerivce>();
        Use<Assets.Scripts.Common.Services.IRateUsShowSerivce>();
    }

    /// <summary>The shop's "new" labels (registered by MarketInitializer).</summary>
    public IMarketNewLabelHandler MarketNewLabelsModel
    {
        get { return Use<IMarketNewLabelHandler>(); }
    }

    /// <summary>The boot's executor becomes the one the models' service calls go through.</summary>
    public void SetServiceExecutor(IServiceExecutor executor)
    {
        Locator.Services = executor;
    }

    /// <summary>The boot's teardown: the models stop listening to the storage and are cleared.</summary>
    public void Uninit()
    {
        IContextEventDispatcher dispatcher = Use<IContextEventDispatcher>();
        dispatcher.RemoveHandler("map", MapProxy);
        dispatcher.RemoveHandler("map", GameObjectsProxy);
        dispatcher.RemoveHandler("guild", Guild);
        dispatcher.RemoveHandler("guild_local", Guild);
        dispatcher.RemoveHandler("events", Events);
        Clear(false);
    }

    public void Clear(bool switchRoom)
    {
        PlayerModel.Clear();
        Guild.Clear();
        Events.Clear();
        Library.Clear();
    }

    public void Reset()
    {
        Clear(false);
    }

    /// <summary>The archipelago whose island list names the island, or null.</summary>
    public IArchipelagoDefinition GetArchipelagForIsland(IIslandDefinition island)
    {
        foreach (ArchipelagoDefinition archipelago in _definitions.Archipelagos.Values)
            if (archipelago.Contains(island))
                return archipelago;
        return null;
    }
}
