// Sound-effects player as IFxSoundManager hands it out: play a clip, stop all.
using UnityEngine;

public interface IFXManager
{
    void Play(string clipName, Transform parent = null, bool loop = false, bool isTheme = false, bool _isIgnorePlayingClips = false);

    void StopAll();
}
