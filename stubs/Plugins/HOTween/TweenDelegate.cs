// Stand-in for HOTween (Holoville.HOTween.Core): the callback types a tween calls.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
