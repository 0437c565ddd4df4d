// FxSoundManager: the sound service (IFxSoundManager) over the two
// SoundManager components the initializer makes, one for effects and one for music.
using System.Reflection;

public class FxSoundManager : ServiceBase, IFxSoundManager
{
    private static FxSoundManager _instance;

    private SoundManager mFx;
    private SoundManager mMusic;

    public static FxSoundManager Instance
    {
        get { return _instance; }
    }

    /// <summary>Made on each map start; also serves Use&lt;IFxSoundManager&gt;().</summary>
    public static void Create(SoundManager fx, SoundManager music)
    {
        _instance = new FxSoundManager();
        _instance.mFx = fx;
        _instance.mMusic = music;
#pragma warning disable 618
        Locator.Container.RegisterInstance<IFxSoundManager>(_instance);
#pragma warning restore 618
    }

    public IFXManager SoundManager
    {
        get { return mFx; }
    }

    public IMusicManager MusicManager
    {
        get { return mMusic; }
    }

    /// <summary>Plays the theme's track (the resource its ResourcePath names) looped as the music.</summary>
    public void PlayMusic(MusicTheme theme)
    {
        ResourcePathAttribute path = typeof(MusicTheme).GetField(theme.ToString()).GetCustomAttribute<ResourcePathAttribute>();
        mMusic.SetThemes(new[] { path.Path });
    }
}
