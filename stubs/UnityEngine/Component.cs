// Stand-in for the Unity engine: Component, a part attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }

        public Transform transform { get { return mGameObject.mTransform; } }

        public Camera camera { get { return GetComponent<Camera>(); } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

        public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
    }
}
