// Stand-in for HOTween (Holoville.HOTween): tweens move their target's fields and properties to the
// end values over the frames (eased out, as HOTween does by default), then call OnComplete.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTween
    {
        private static readonly List<Tween> sTweens = new List<Tween>();
        private static Runner sRunner;

        public static void To(object target, float duration, TweenParms parms)
        {
            if (sRunner == null)
            {
                var go = new GameObject("HOTween");
                Object.DontDestroyOnLoad(go);
                sRunner = go.AddComponent<Runner>();
            }
            sTweens.Add(new Tween(target, duration, parms));
        }

        /// <summary>Tweens play from their creation and are never paused here, so nothing is left to resume.</summary>
        public static void Play()
        {
        }

        /// <summary>Stops every tween where it is, without calling its callbacks.</summary>
        public static void Kill()
        {
            sTweens.Clear();
        }

        /// <summary>Stops the tweens of target, without calling their callbacks.</summary>
        public static void Kill(object target)
        {
            sTweens.RemoveAll(t => ReferenceEquals(t.Target, target));
        }

        private static void Step(float deltaTime)
        {
            foreach (Tween tween in sTweens.ToArray())
            {
                if (!sTweens.Contains(tween))
                    continue;
                var unityTarget = tween.Target as Object;
                if (tween.Target == null || (unityTarget is Object && unityTarget == null))
                {
                    sTweens.Remove(tween);
                    continue;
                }
                if (tween.Advance(deltaTime))
                {
                    sTweens.Remove(tween);
                    if (tween.Parms.Completed != null)
                        tween.Parms.Completed();
                }
            }
        }

        private class Runner : MonoBehaviour
        {
            private void Update()
            {
                Step(Time.deltaTime);
            }
        }

        private class Tween
        {
            public readonly object Target;
            public readonly TweenParms Parms;
            private readonly float mDuration;
            private float mElapsed;
            private object[] mStartValues;

            public Tween(object target, float duration, TweenParms parms)
            {
                Target = target;
                Parms = parms;
                mDuration = duration;
                mElapsed = -parms.DelaySeconds;
            }

            /// <summary>Moves the values one frame on; true once they have reached their end.</summary>
            public bool Advance(float deltaTime)
            {
                mElapsed += deltaTime;
                if (mElapsed < 0)
                    return false;
                if (mStartValues == null)
                {
                    // The start values are read when the delay is over, as the tween starts.
                    mStartValues = new object[Parms.Props.Count];
                    for (int i = 0; i < mStartValues.Length; i++)
                        mStartValues[i] = GetValue(Parms.Props[i].Key);
                }
                float t = mDuration <= 0 ? 1f : Mathf.Clamp01(mElapsed / mDuration);
                float eased = -t * (t - 2f);
                for (int i = 0; i < mStartValues.Length; i++)
                    SetValue(Parms.Props[i].Key, t >= 1f ? Parms.Props[i].Value : Interpolate(mStartValues[i], Parms.Props[i].Value, eased));
                return t >= 1f;
            }

            private static object Interpolate(object from, object to, float t)
            {
                if (from is Vector3 && to is Vector3)
                    return Vector3.Lerp((Vector3)from, (Vector3)to, t);
                if (from is Color && to is Color)
                    return Color.Lerp((Color)from, (Color)to, t);
                if (from is float && to is float)
                    return Mathf.Lerp((float)from, (float)to, t);
                // A value that cannot be blended keeps its start until the end.
                return from;
            }

            private object GetValue(string name)
            {
                PropertyInfo property = Target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                    return property.GetValue(Target, null);
                return Target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance).GetValue(Target);
            }

            private void SetValue(string name, object value)
            {
                PropertyInfo property = Target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                    property.SetValue(Target, value, null);
                else
                    Target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance).SetValue(Target, value);
            }
        }
    }
}
