public interface IScreensManager : IGuiMediatorManager {

    void CloseAll();

    void CloseCurrent();

    /// <summary>
    /// T must be a class implementing IView.
    /// </summary>
    T FindExisting<T> () where T : class, IView;

    void ShowMainScreen();
}
