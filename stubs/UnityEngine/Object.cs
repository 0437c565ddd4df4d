// Stand-in for the Unity engine: Object, the base of every engine object (names, identity, destroy, instantiate, find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextId;
        internal int mInstanceId = NewId();
        private string mName;
        internal bool mDestroyed;

        internal static int NewId() { return ++sNextId; }

        public virtual string name { get { return mName; } set { mName = value; } }

        public int GetInstanceID() { return mInstanceId; }

        // A destroyed object compares equal to null, as the engine's objects do.
        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode() { return mInstanceId; }

        public override string ToString() { return mDestroyed ? "null" : (name ?? "") + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            // Here a child object, or a component on one, marks its root to be kept; the engine
            // acts only on a root object or a component on a root, and warns for a child.
            if (go != null) go.transform.root.gameObject.mKeepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineLoop.FindObjects(type)) return o;
            return null;
        }
    }
}
