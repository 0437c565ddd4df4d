// Stand-in for the Unity engine: SendMessageOptions, whether a message must have a receiver.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
