public interface IScreensManager : IGuiMediatorManager {

    void CloseAll();

    void CloseCurrent();

    /// <summary>
    /// T must be a class implementing IView.
    /// </summary>
    T FindExisting<T> () where T : class, IView;

    void ShowMainScreen();

    /// <summary>
    /// Shows a screen of type T over the current one; a permanent screen stays under all others.
    /// </summary>
    T ShowScreen<T>(bool permanent = false) where T : class, IView;
}
