// MonoBehaviour service base: a component service that holds its
// container and disposes once.
using System;
using UnityEngine;

public abstract class ServiceBaseMonoBehaviour : MonoBehaviour, IServiceBase, IDisposable
{
    private IServiceContainer mContainer;

    /// <summary>The container that made it; a component the engine made (a scene's or a prefab's) uses the app's.</summary>
    public IServiceContainer Container
    {
        get { return mContainer ?? Locator.Container; }
        private set { mContainer = value; }
    }

    public bool IsDisposed { get; private set; }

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
