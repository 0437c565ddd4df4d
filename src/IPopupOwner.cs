/// <summary>
/// View model that owns popups and is told when one of them is destroyed.
/// </summary>
public interface IPopupOwner : IViewModel, IPropertyChanged, IActionInvoker, IListNotifier, System.IDisposable {
    void NotifyPopupDestroyed(IViewModel viewModel);
}
