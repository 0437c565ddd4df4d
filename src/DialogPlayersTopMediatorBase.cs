// Players-top dialogs' base: a dialog listing the top players, closed when a guild picked from its list opens in the guilds dialog.
public abstract class DialogPlayersTopMediatorBase : GuiMediatorBase
{
    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }
}
