// Shared-logic loader: builds the Haxe shared logic (context and environment)
// over the definitions and keeps the C# faces of both.
using System;
using CoreShared;
using HaxeFactory;
using SharedLogic;

public abstract class ASharedLogicLoader : ServiceBase, ISharedLogicLoader, ISharedDefinitions
{
    private LogicContext _logic;
    private ISharedContext _context;
    private ISharedEnvironment _environment;
    private Definitions _definitions;

    public event Action<ASharedLogicLoader> LogicLoaded;

    public bool IsLoaded
    {
        get { return _logic != null; }
    }

    public LogicEnvironment Environment { get; private set; }

    /// <summary>The definitions' JSON text.</summary>
    protected abstract string ReadDefinitions();

    public void Load()
    {
        Load(ReadDefinitions());
    }

    /// <summary>Builds the shared logic over the given definitions (JSON text) and raises LogicLoaded.</summary>
    public void Load(string definitions)
    {
        Environment = new LogicEnvironment();
        Environment.Info["client_type"] = Config.Instance.ClientType;
        _logic = new LogicContext(Environment);
        _logic.init(definitions, null);
        _context = new SharedContext(_logic);
        _environment = new SharedEnvironment(Environment);
        _definitions = null;
        if (LogicLoaded != null)
            LogicLoaded(this);
    }

    public ISharedContext GetContext()
    {
        if (!IsLoaded)
            Load();
        return _context;
    }

    public ISharedEnvironment GetEnvironment()
    {
        if (!IsLoaded)
            Load();
        return _environment;
    }

    /// <summary>The client's definitions, read from the shared logic's (made once per load).</summary>
    public Definitions GetDefinitions()
    {
        if (!IsLoaded)
            Load();
        if (_definitions == null)
        {
            IServiceContainer container = Locator.Container;
            if (!container.IsRegistred<IDefGenerator>())
                container.RegisterType<IDefGenerator, DefGenerator>();
            _definitions = new Definitions(new HaxeValue(_logic.getDefinitions()), container);
        }
        return _definitions;
    }

    /// <summary>The definitions are built again and patched for the player's groups.</summary>
    public void NotifyChandeGroup()
    {
        _logic.updateGroup(_logic.Group);
        _definitions = null;
    }

    /// <summary>The player's state is dropped; the definitions stay.</summary>
    public void Reset()
    {
        if (IsLoaded)
            _logic.resetStorage();
    }
}
