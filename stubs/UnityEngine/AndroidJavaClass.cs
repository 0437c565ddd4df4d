// Stand-in for the Unity engine: AndroidJavaClass, a Java class on a platform without Android (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
