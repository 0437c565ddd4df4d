// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return mEnabled && mGameObject.IsLive; } }
    }
}
