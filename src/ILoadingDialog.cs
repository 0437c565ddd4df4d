
/// <summary>
/// Loading view dialog interface.
/// </summary>
public interface ILoadingDialog
{
    /// <summary>
    /// Close dialog.
    /// </summary>
    void Close();
}
