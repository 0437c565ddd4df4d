// Stand-in for the Unity engine: KeyCode, the keys the game binds.
namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }
}
