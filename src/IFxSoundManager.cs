/// <summary>
/// Provides access to sound effects and music.
/// </summary>
public interface IFxSoundManager : IViewService, IServiceBase
{
    IFXManager SoundManager { get; }

    IMusicManager MusicManager { get; }

    /// <summary>
    /// Shortcut for themed music; MusicManager gives direct access otherwise.
    /// </summary>
    void PlayMusic(MusicTheme theme);
}
