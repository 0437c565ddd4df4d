// GUI framework: how a dialog is shown when another is open - after the
// open ones (Queued), in front of them (AddFront), or in their place (CloseOthers).
public enum ShowMethod
{
    Queued,
    AddFront,
    CloseOthers
}
