// Stand-in for the Unity engine: Animation (legacy). Nothing moves; it keeps its clips by name and
// counts as playing until the played clip's length has passed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> mClips = new Dictionary<string, AnimationClip>();
        private AnimationClip mPlaying;
        private float mStartTime;

        // The default clip, played by Play().
        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return mPlaying != null && Time.time - mStartTime <= mPlaying.length; }
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip found;
            if (mClips.TryGetValue(name, out found)) return found;
            return clip != null && clip.name == name ? clip : null;
        }

        public void AddClip(AnimationClip clip, string newName) { mClips[newName] = clip; }

        public bool Play() { return Start(clip); }

        public bool Play(string animation)
        {
            AnimationClip found = GetClip(animation);
            if (found == null) Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
            return Start(found);
        }

        public void Stop() { mPlaying = null; }

        private bool Start(AnimationClip toPlay)
        {
            if (toPlay == null) return false;
            mPlaying = toPlay;
            mStartTime = Time.time;
            return true;
        }
    }
}
