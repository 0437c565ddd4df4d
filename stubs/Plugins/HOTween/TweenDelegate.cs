// Stand-in for HOTween (Holoville.HOTween): the callback types a tween calls.
namespace Holoville.HOTween
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}
