// Battle scene view model: loads the arena (its root, DLFBattleSceneManager) and, after each battle, asks for the league's update.

public class BattleSceneViewModel : ISceneViewModel
{
    public bool IsWorkFinished { get; private set; }

    public void Load()
    {
        ScenesController.LoadArena();
        IsWorkFinished = true;
    }

    public void ForceStopLoading()
    {
        IsWorkFinished = true;
    }

    /// <summary>A finished battle may have beaten a league member: the league is brought up to date and its map shown again.</summary>
    public void UpdateLeague()
    {
        DLFSharedLogicCommands.UpdateLeague();
        Locator.Container.Use<IScreenMapServices>().ShowMap();
    }

    public void Dispose()
    {
    }
}
