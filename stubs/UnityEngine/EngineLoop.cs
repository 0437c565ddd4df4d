// Stand-in for the Unity engine: the player loop that the start program and the tests drive, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // Game time each frame adds (30 frames a second).
        public const float FrameTime = 1f / 30f;

        private sealed class Timer
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
            public float Repeat;
        }

        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<Timer> sTimers = new List<Timer>();
        private static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Task> sPending = new List<Task>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> sMethods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        // One frame: Start for new behaviours, Update, timed calls, coroutines, LateUpdate, end-of-frame waits, destroys.
        public static void RunFrame()
        {
            // While requests are out, a frame lasts as long as it would in real time (or until one comes back).
            sPending.RemoveAll(t => t.IsCompleted);
            if (sPending.Count > 0) Task.WaitAny(sPending.ToArray(), (int)(FrameTime * 1000f));
            // Every frame advances the clocks by the same fixed step, whatever the wall clock did,
            // whereas Unity measures deltaTime and unscaledTime from real elapsed time.
            Time.sFrameCount++;
            Time.sUnscaledTime += FrameTime;
            Time.sDeltaTime = FrameTime * Time.timeScale;
            Time.sTime += Time.sDeltaTime;
            sBehaviours.RemoveAll(b => b.mDestroyed);
            sObjects.RemoveAll(o => o.mDestroyed);

            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour b in sBehaviours.ToArray())
                {
                    if (b.mStarted || !b.mAwoken || b.mDestroyed || !b.isActiveAndEnabled) continue;
                    b.mStarted = started = true;
                    Call(b, "Start", null);
                }
            }
            Broadcast("Update", null, true);

            foreach (Timer t in sTimers.ToArray())
            {
                if (t.At > Time.sTime) continue;
                if (t.Repeat >= 0f && !t.Owner.mDestroyed) t.At += Math.Max(t.Repeat, FrameTime / 2f);
                else sTimers.Remove(t);
                if (!t.Owner.mDestroyed) Call(t.Owner, t.Method, null);
            }

            foreach (Coroutine c in sCoroutines.ToArray()) if (c.Ready) c.Step();
            Broadcast("LateUpdate", null, true);
            foreach (Coroutine c in sCoroutines.ToArray()) if (c.mEndOfFrame && !c.mDone) c.Step();
            sCoroutines.RemoveAll(c => c.mDone);

            foreach (KeyValuePair<Object, float> d in sDestroys.ToArray())
            {
                if (d.Value > Time.sTime) continue;
                sDestroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        // Runs frames until the condition holds (checked before each frame); false if maxFrames ran out first.
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                RunFrame();
            }
            return condition();
        }

        // Destroys every object, even those kept on load, and starts the clock again (for tests).
        public static void Reset()
        {
            DestroyScene(true);
            sCoroutines.Clear();
            sTimers.Clear();
            sDestroys.Clear();
            sPending.Clear();
            Time.sTime = Time.sUnscaledTime = Time.sDeltaTime = 0f;
            Time.sFrameCount = 0;
            Time.timeScale = 1f;
        }

        // What the operating system tells a player when it goes to the background and back.
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
            Broadcast("OnApplicationFocus", !paused);
        }

        // What the player tells its scripts when it quits.
        public static void Quit() { Broadcast("OnApplicationQuit", null); }

        internal static void DestroyScene(bool all)
        {
            foreach (GameObject go in Roots())
                if (all || !go.mKeepOnLoad) DestroyNow(go);
        }

        internal static void Broadcast(string message, object arg) { Broadcast(message, arg, false); }

        private static void Broadcast(string message, object arg, bool startedOnly)
        {
            foreach (MonoBehaviour b in sBehaviours.ToArray())
                if (!b.mDestroyed && b.isActiveAndEnabled && (b.mStarted || !startedOnly)) Call(b, message, arg);
        }

        // A request in flight (WWW, UniWeb): frames wait for it as long as a frame lasts.
        public static void AddPending(Task task) { sPending.Add(task); }

        internal static void Register(GameObject go) { sObjects.Add(go); }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in sObjects.ToArray()) if (!go.mDestroyed) yield return go;
        }

        internal static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in Objects()) if (go.mTransform.mParent == null) yield return go;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.mComponents.ToArray()) if (!c.mDestroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // Awake (and OnEnable) for a component added to an object in the scene.
        internal static void ComponentAdded(Component c, bool wake)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || c.mGameObject.mIsAsset) return;
            sBehaviours.Add(b);
            if (!wake || !c.mGameObject.IsLive) return;
            b.mAwoken = true;
            Call(b, "Awake", null);
            if (b.mEnabled && !b.mDestroyed && b.mGameObject.IsLive) Call(b, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool wasLive)
        {
            bool live = go.IsLive;
            if (live != wasLive) Walk(go, live, true);
        }

        private static void Walk(GameObject go, bool activating, bool top)
        {
            if (!top && !go.mActiveSelf) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.mDestroyed) continue;
                if (activating)
                {
                    if (!go.IsLive) return;
                    if (!b.mAwoken)
                    {
                        b.mAwoken = true;
                        Call(b, "Awake", null);
                    }
                    if (b.mEnabled && !b.mDestroyed) Call(b, "OnEnable", null);
                }
                else
                {
                    StopCoroutines(b);
                    if (b.mAwoken && b.mEnabled) Call(b, "OnDisable", null);
                }
            }
            foreach (Transform child in go.mTransform.mChildren.ToArray()) Walk(child.gameObject, activating, false);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b != null && b.mAwoken && b.mGameObject.IsLive) Call(b, b.mEnabled ? "OnEnable" : "OnDisable", null);
        }

        // Calls a message method (any access, one optional parameter); false if the script has none.
        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try
            {
                IEnumerator routine = m.Invoke(target, args) as IEnumerator;
                MonoBehaviour b = target as MonoBehaviour;
                if (routine != null && b != null && b.mGameObject.IsLive) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (sMethods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
            sMethods[key] = found;
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            sCoroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in sCoroutines) if (c.mOwner == (object)owner) c.mDone = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            sTimers.Add(new Timer { Owner = owner, Method = method, At = Time.sTime + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            sTimers.RemoveAll(t => t.Owner == (object)owner && (method == null || t.Method == method));
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.sTime + delay));
        }

        // Takes an object out at once: OnDisable and OnDestroy for the scripts on it (and under it).
        internal static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.IsLive) Walk(go, false, true);
                DestroyTree(go);
                if (go.mTransform.mParent != null) go.mTransform.mParent.mChildren.Remove(go.mTransform);
            }
            else if (comp is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
            }
            else if (comp != null)
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null) Retire(b, b.isActiveAndEnabled);
                comp.mGameObject.mComponents.Remove(comp);
                comp.mDestroyed = true;
            }
            else obj.mDestroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
                foreach (Component c in g.mComponents.ToArray())
                    if (c is MonoBehaviour && !c.mDestroyed) Retire((MonoBehaviour)c, false);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.mComponents) c.mDestroyed = true;
                g.mDestroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.mTransform.mChildren) Collect(child.gameObject, tree);
        }

        private static void Retire(MonoBehaviour b, bool disable)
        {
            StopCoroutines(b);
            CancelInvoke(b, null);
            if (b.mAwoken && disable) Call(b, "OnDisable", null);
            if (b.mAwoken) Call(b, "OnDestroy", null);
        }
    }
}
