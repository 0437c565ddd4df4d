// Stand-in for the Unity engine: GameObject, a named, tagged, activatable holder of components in the scene tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mKeepOnLoad;
        // An asset (a loaded prefab) is not in the scene: no messages, not found.
        internal bool mIsAsset;
        // Made from a prefab the project does not ship: added components get blank widgets (see Placeholders).
        internal int mPlaceholderDepth = -1;
        // The shipped content of the prefab it was made from, for this object (see PrefabContent).
        internal System.Text.Json.JsonElement mContent;
        private string mTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            mIsAsset = asset;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            if (!asset) EngineLoop.Register(this);
        }

        public Transform transform { get { return mTransform; } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// This stub accepts any string, whereas Unity throws when the tag is not defined in the
        /// Tag Manager.
        /// </summary>
        public string tag { get { return mTag; } set { mTag = value; } }

        /// <summary>
        /// This stub accepts any int, whereas Unity only allows layers 0 to 31 and reports an error
        /// for others.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
        }

        // In the scene and active: its behaviours get messages.
        internal bool IsLive { get { return !mIsAsset && !mDestroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = IsLive;
            mActiveSelf = value;
            EngineLoop.ActivationChanged(this, was);
        }

        public bool CompareTag(string tag) { return mTag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type t = ((RequireComponent)a).m_Type0;
                if (GetComponent(t) == null) AddComponent(t);
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(mTransform)) mTransform.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
                return mTransform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.mGameObject = this;
            mComponents.Add(c);
            if (mPlaceholderDepth >= 0) Placeholders.Fill(c, mPlaceholderDepth);
            EngineLoop.ComponentAdded(c, true);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents) if (c is T) return (T)(object)c;
            // When no component matches, the result comes from Placeholders.Script, whereas Unity
            // returns null.
            return (T)(object)Placeholders.Script(this, typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
            // As in the generic overload, a missing component is handed to Placeholders.Script,
            // whereas Unity returns null.
            return Placeholders.Script(this, type);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in mComponents) if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            // A hidden placeholder hands back the blank widgets it already has, not one more each time it is asked.
            if (found.Count == 0 && !activeInHierarchy && mPlaceholderDepth >= 1) CollectInChildren(found, true);
            if (found.Count == 0)
            {
                Component c = Placeholders.ChildScript(this, typeof(T));
                if (c != null) found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in mComponents) if (c is T) found.Add((T)(object)c);
            foreach (Transform child in mTransform.mChildren.ToArray()) child.gameObject.CollectInChildren(found, includeInactive);
        }

        // A search up the tree: only the scripts the objects hold (a placeholder is not given one here).
        public T GetComponentInParent<T>()
        {
            for (Transform t = mTransform; t != null; t = t.mParent)
                foreach (Component c in t.gameObject.mComponents) if (c is T) return (T)(object)c;
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (!mDestroyed && activeInHierarchy)
                foreach (Component c in mComponents.ToArray())
                    if (c is MonoBehaviour && !c.mDestroyed) received |= EngineLoop.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // By name among the active objects; a name with '/' is a path from a root.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                foreach (GameObject go in EngineLoop.Roots())
                {
                    if (!go.activeInHierarchy || go.name != (slash < 0 ? path : path.Substring(0, slash))) continue;
                    Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineLoop.Objects()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown tag just finds nothing and gives null here, whereas Unity throws for a
            // tag that is not defined.
            foreach (GameObject go in EngineLoop.Objects()) if (go.mTag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
