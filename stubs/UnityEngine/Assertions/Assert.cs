// Stand-in for the Unity engine: UnityEngine.Assertions (the game has the namespace in scope; it calls none of Assert's checks).
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
