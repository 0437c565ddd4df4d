// Old static registry: the world services (data center, shared logic,
// transport, ticks, service calls, sound).
public static partial class Locator
{
    /// <summary>
    /// Explicitly set players. While one is null, its getter falls back to the IFxSoundManager
    /// service.
    /// </summary>
    private static ISoundManager _soundManager;
    private static ISoundManager _musicManager;

    public static IDataCenter GlobalModel
    {
        get { return Get<IDataCenter>(); }
        set { Set(value); }
    }

    public static IPlayerModel Player
    {
        // Null whenever no data center is set. Def below works the same way.
        get { return GlobalModel != null ? GlobalModel.PlayerModel : null; }
    }

    public static Definitions Def
    {
        get { return GlobalModel != null ? GlobalModel.Definitions : null; }
    }

    public static ISharedController SharedController
    {
        get { return Get<ISharedController>(); }
        set { Set(value); }
    }

    public static ISharedController ActionDispatcher
    {
        // The data center's own dispatcher takes precedence. Without one, actions go to
        // SharedController.
        get { return GlobalModel != null && GlobalModel.ActionDispatcher != null ? GlobalModel.ActionDispatcher : SharedController; }
    }

    public static ISharedLogicLoader SharedLogicLoader
    {
        get { return Get<ISharedLogicLoader>(); }
        set { Set(value); }
    }

    public static IGameDataLoader Transport
    {
        get { return Get<IGameDataLoader>(); }
        set { Set(value); }
    }

    public static ITickController TickController
    {
        get { return Get<ITickController>(); }
        set { Set(value); }
    }

    public static IServiceExecutor Services
    {
        get { return Get<IServiceExecutor>(); }
        set { Set(value); }
    }

    /// <summary>The effects player: the one set here, else the sound service's.</summary>
    public static ISoundManager SoundManager
    {
        get
        {
            // The service is used only while no player was set here and it is registered. The 'as'
            // cast gives null when the service's player is not an ISoundManager.
            if (_soundManager == null && Container.IsRegistred<IFxSoundManager>())
                return Container.Use<IFxSoundManager>().SoundManager as ISoundManager;
            return _soundManager;
        }
        // Setting null brings back the fallback to the sound service.
        set { _soundManager = value; }
    }

    /// <summary>The music player: the one set here, else the sound service's.</summary>
    public static ISoundManager MusicManager
    {
        get
        {
            if (_musicManager == null && Container.IsRegistred<IFxSoundManager>())
                return Container.Use<IFxSoundManager>().MusicManager as ISoundManager;
            return _musicManager;
        }
        set { _musicManager = value; }
    }
}
