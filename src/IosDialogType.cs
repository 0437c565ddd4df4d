/// <summary>
/// Chooses between an OK-only dialog and a yes/no dialog.
/// </summary>
public enum IosDialogType {
    OkDialog,
    YesNoDialog
}
