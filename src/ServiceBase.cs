// Service base: holds the container it was registered in and disposes once.
using System;

public abstract class ServiceBase : IServiceBase, IDisposable
{
    public IServiceContainer Container { get; private set; }

    public bool IsDisposed { get; private set; }

    protected ServiceBase()
    {
    }

    // Services made by hand (not by the container) are given it here.
    protected ServiceBase(IServiceContainer container)
    {
        Container = container;
    }

    public virtual void SetContainer(IServiceContainer container)
    {
        Container = container;
    }

    public virtual void OnContainerSet()
    {
    }

    protected T Use<T>() where T : class, IServiceBase
    {
        return Container.Use<T>();
    }

    public void Dispose()
    {
        if (IsDisposed)
            return;
        IsDisposed = true;
        OnDispose();
    }

    protected virtual void OnDispose()
    {
    }
}
