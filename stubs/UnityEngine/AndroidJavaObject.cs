// Stand-in for the Unity engine: AndroidJavaObject, on a platform without Android: calls do nothing and return defaults.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return default(T); }

        public void CallStatic(string methodName, params object[] args) { }

        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }

        public T GetStatic<T>(string fieldName) { return default(T); }

        public void Dispose() { }
    }
}
