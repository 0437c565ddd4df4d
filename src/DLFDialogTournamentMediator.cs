// Stand-in for the game's tournament dialog: hands itself to the tabs it holds, and closes on the
// back button.

public class DLFDialogTournamentMediator : GuiMediatorBase
{
    private IDLFTournamentTabBase[] mTabs = new IDLFTournamentTabBase[0];

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mTabs = GetComponentsInChildren<IDLFTournamentTabBase>(true);
        foreach (IDLFTournamentTabBase tab in mTabs)
        {
            tab.Init(this);
        }
    }

    public bool BackButtonListening()
    {
        return !IsDisposed;
    }

    public void OnClosePress()
    {
        Close();
    }

    protected override void OnDispose()
    {
        foreach (IDLFTournamentTabBase tab in mTabs)
        {
            tab.Dispose();
        }
        base.OnDispose();
    }
}
