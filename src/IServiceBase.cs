/// <summary>
/// Base for all services: receives its container, has a hook for after that, and reports disposal.
/// </summary>
public interface IServiceBase {
    void SetContainer(IServiceContainer container);
    void OnContainerSet();
    bool IsDisposed {get;}
}
