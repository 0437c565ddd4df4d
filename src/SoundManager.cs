// SoundManager: a component that plays named clips (read from the
// resources) on audio sources of its own, one player for music themes and one for effects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundManager : ServiceBaseMonoBehaviour, ISoundManager, IFXManager, IMusicManager
{
    private static readonly List<SoundManager> sManagers = new List<SoundManager>();
    private readonly List<AudioSource> mSources = new List<AudioSource>();
    private string[] mThemes = new string[0];
    private bool mMute;
    private bool mPause;

    public string Id { get; set; }

    public float Volume { get; set; }

    public AudioSource[] NowPlaying
    {
        get { return mSources.Where(s => s != null && s.isPlaying).ToArray(); }
    }

    /// <summary>Muting stops what plays; while muted nothing starts.</summary>
    public bool Mute
    {
        get { return mMute; }
        set { mMute = value; if (value) StopAll(); }
    }

    /// <summary>Pausing stops what plays; resuming starts a theme again.</summary>
    public bool Pause
    {
        get { return mPause; }
        set
        {
            bool resume = mPause && !value;
            mPause = value;
            if (value)
                StopAll();
            else if (resume)
                PlayTheme();
        }
    }

    void Awake()
    {
        Volume = 1f;
        sManagers.Add(this);
    }

    void OnDestroy()
    {
        sManagers.Remove(this);
    }

    /// <summary>The themes the music player picks from (at random) and plays looped.</summary>
    public void SetThemes(string[] themes)
    {
        mThemes = themes ?? new string[0];
        PlayTheme();
    }

    private void PlayTheme()
    {
        if (mThemes.Length > 0)
            Play(mThemes[Random.Range(0, mThemes.Length)], null, true, true);
    }

    public void Play(string clipName, Transform parent = null, bool loop = false, bool isTheme = false, bool _isIgnorePlayingClips = false)
    {
        if (mMute || mPause)
            return;
        // A clip already playing is not started twice, unless asked; a new theme replaces the old one.
        if (!_isIgnorePlayingClips && IsPlayingNow(clipName))
            return;
        AudioClip clip = Resources.Load<AudioClip>(clipName);
        if (clip == null)
            return;
        if (isTheme)
            foreach (AudioSource playing in NowPlaying.Where(s => s.loop))
                playing.Stop();
        AudioSource source = mSources.FirstOrDefault(s => s != null && !s.isPlaying);
        if (source == null)
        {
            source = (parent != null ? parent.gameObject : gameObject).AddComponent<AudioSource>();
            mSources.Add(source);
        }
        source.clip = clip;
        source.loop = loop;
        source.Play();
    }

    public bool IsPlayingNow(string clipId)
    {
        return NowPlaying.Any(s => s.clip != null && s.clip.name == clipId);
    }

    public void Stop(string clipName)
    {
        foreach (AudioSource source in NowPlaying.Where(s => s.clip != null && s.clip.name == clipName))
            source.Stop();
    }

    public void StopAll()
    {
        foreach (AudioSource source in NowPlaying)
            source.Stop();
    }

    public void Reset()
    {
        StopAll();
        mThemes = new string[0];
    }

    void ISoundManager.ClearAudioSources()
    {
        StopAll();
        mSources.Clear();
    }

    /// <summary>Drops the audio sources of every sound manager, as before new managers are made.</summary>
    public static void ClearAudioSources()
    {
        foreach (SoundManager manager in sManagers.ToList())
            ((ISoundManager)manager).ClearAudioSources();
    }
}
