// Cheat commands: holds the shared controller the debug commands are run through.
public static class CheatCommands
{
    public static ISharedController Controller { get; private set; }

    public static void Init(ISharedController controller)
    {
        Controller = controller;
    }
}
