/// <summary>
/// Declares creating view models either by a generic type restricted to classes that implement
/// IViewModel, or by a runtime Type.
/// </summary>
public interface IViewModelFactory : IServiceBase {
    T CreateViewModel<T>() where T : class, IViewModel;
    IViewModel CreateViewModel(System.Type t);
}
