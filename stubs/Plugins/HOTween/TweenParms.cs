// Stand-in for HOTween (Holoville.HOTween): the settings of one tween, the properties it moves and its callbacks.
using System.Collections.Generic;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();
        internal float DelaySeconds;
        internal TweenDelegate.TweenCallback Completed;

        /// <summary>Moves the target's field or property named propName to endValue.</summary>
        public TweenParms Prop(string propName, object endValue)
        {
            Props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms Delay(float delay)
        {
            DelaySeconds = delay;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback function)
        {
            Completed = function;
            return this;
        }
    }
}
