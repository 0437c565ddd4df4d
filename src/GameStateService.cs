// State service: the battle scene window to open (kept where the arena's
// manager keeps it, with the one before) and whether the player screen is shown.
using System;

public class GameStateService : ServiceBase, IGameStateService
{
    private bool mScreenPlayerVisible = true;

    public EventOnBattleSceneStart PreviousBattleSceneWindow
    {
        get { return DLFBattleSceneManager.PreviousBattleSceneWindow; }
        set { DLFBattleSceneManager.PreviousBattleSceneWindow = value; }
    }

    public EventOnBattleSceneStart OpenBattleSceneWindowType
    {
        get { return DLFBattleSceneManager.OpenBattleSceneWindowType; }
        set { DLFBattleSceneManager.OpenBattleSceneWindowType = value; }
    }

    public bool ScreenPlayerVisible
    {
        get { return mScreenPlayerVisible; }
        set
        {
            if (mScreenPlayerVisible == value)
                return;
            mScreenPlayerVisible = value;
            if (ScreenPlayerVisibleChanged != null)
                ScreenPlayerVisibleChanged(value);
        }
    }

    public event Action<bool> ScreenPlayerVisibleChanged;

    public bool FirstStartFinished { get; set; }

    public void Clear()
    {
        OpenBattleSceneWindowType = PreviousBattleSceneWindow = EventOnBattleSceneStart.NONE;
    }
}
