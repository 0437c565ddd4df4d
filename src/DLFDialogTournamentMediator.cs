// Tournament dialog: hands itself to the tabs it holds, shows the tournament's
// status tab, and closes on the back button.
using UnityEngine;

public class DLFDialogTournamentMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private DLFTournamentTabElementMediator mStatusTab;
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
        mStatusTab.Refresh();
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
