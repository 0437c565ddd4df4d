/*
 * Declares a sound service that plays clips by name and stops them by name or all at once. It has
 * global volume, mute and pause settings, a list of themes, and access to the audio sources now
 * playing.
 */
using UnityEngine;

public interface ISoundManager : IServiceBase, IResettable {
	
	string Id { get; }

	AudioSource[] NowPlaying { get; }

	float Volume { get; set; }

	bool Mute { get; set; }

	bool Pause { get; set; }

	void SetThemes(string[] themes);

	void StopAll();

	void Stop(string clipName);

	void Play(string clipName, Transform parent = null, bool loop = false, bool isTheme = false, bool _isIgnorePlayingClips = false);

	bool IsPlayingNow(string clipId);

	void ClearAudioSources();
} 
