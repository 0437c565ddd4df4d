// Stand-in for the Unity engine: GUI, the immediate-mode GUI. Nothing is drawn and nothing is ever
// clicked.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }
}
