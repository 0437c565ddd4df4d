// Stand-in for the game's training center screen: the dragon training arena; the back key leaves
// it for the main screen.
public class DLFScreenTrainingCenterMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    public void OnBackButtonPress()
    {
        GuiManager.I.Screen.ShowMainScreen();
    }
}
