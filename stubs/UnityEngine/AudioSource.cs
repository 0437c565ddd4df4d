// Stand-in for the Unity engine: AudioSource. No sound is made; it keeps its clip, and it counts as
// playing until the clip's length has passed (a looping clip until Stop).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private AudioClip mPlaying;
        private float mStartTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return mPlaying != null && (loop || Time.time - mStartTime <= mPlaying.length); }
        }

        public void Play()
        {
            mPlaying = clip;
            mStartTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip)
        {
            mPlaying = clip;
            mStartTime = Time.time;
        }

        public void Stop() { mPlaying = null; }
    }
}
