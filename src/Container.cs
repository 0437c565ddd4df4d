// Service container: maps service types to one shared instance each,
// created on first use (a MonoBehaviour service on a GameObject, see CreateMonoObjectAttribute).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Resolution is lazy and two-step: a service type leads through _types to an implementation type,
/// and that type leads through _instances to the object. Two service types mapped to one
/// implementation therefore share a single instance.
/// </summary>
public class Container : IServiceContainer
{
    // Service type -> implementation type; implementation type -> its one instance.
    private readonly Dictionary<Type, Type> _types = new Dictionary<Type, Type>();
    private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();
    /// <summary>
    /// This set holds only the keys added by RegisterType. TypeIsRegistered is therefore false for
    /// services added with RegisterInstance and for the container's own entry, while IsRegistred
    /// counts all of them.
    /// </summary>
    private readonly HashSet<Type> _registeredTypes = new HashSet<Type>();

    /// <summary>
    /// The container maps IServiceContainer to itself, so Use&lt;IServiceContainer&gt;() returns
    /// this object. Resolve never creates or sets up a second container. UnRegisterAll restores
    /// these same two entries.
    /// </summary>
    public Container()
    {
        _types[typeof(IServiceContainer)] = typeof(Container);
        _instances[typeof(Container)] = this;
    }

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public bool IsRegistred<T>()
    {
        return _types.ContainsKey(typeof(T));
    }

    public void RegisterType<TInterface, TImplementation>()
    {
        // Registering the same interface again replaces its implementation type. An instance
        // already made for the old implementation stays in _instances.
        _types[typeof(TInterface)] = typeof(TImplementation);
        _registeredTypes.Add(typeof(TInterface));
        // Implementations marked InstantiateAtRegister are resolved at once, so they are created
        // and get SetContainer and OnContainerSet here. They can only use services registered
        // before them. All other types wait for their first Resolve.
        if (Attribute.IsDefined(typeof(TImplementation), typeof(InstantiateAtRegisterAttribute)))
            Resolve(typeof(TInterface));
    }

    public bool TypeIsRegistered<TInterface>()
    {
        return _registeredTypes.Contains(typeof(TInterface));
    }

    public void RegisterInstance<T>(T service) where T : class, IServiceBase
    {
        Type impl = service.GetType();
        // The instance is keyed by its runtime type. Any other service type mapped to that same
        // type resolves to this object.
        _types[typeof(T)] = impl;
        object old;
        // Registering the very same object again returns early, so SetContainer and OnContainerSet
        // run once for it. A different object of the same runtime type replaces the stored one and
        // is set up.
        if (_instances.TryGetValue(impl, out old) && ReferenceEquals(old, service))
            return;
        _instances[impl] = service;
        service.SetContainer(this);
        service.OnContainerSet();
    }

    public T Use<T>() where T : class, IServiceBase
    {
        return (T)Resolve(typeof(T));
    }

    public IEnumerable<T> UseMany<T>() where T : class, IServiceBase
    {
        // The keys are copied first because resolving runs services' OnContainerSet, which may
        // register types while the walk goes on. Distinct merges shared implementations:
        // ITimersService and IModelTimersService both map to TimersService and yield one object.
        return _types.Keys.ToList().Where(t => typeof(T).IsAssignableFrom(_types[t]))
            .Select(t => (T)Resolve(t)).Distinct().ToList();
    }

    public void Reset<T>() where T : class, IServiceBase, IResettable
    {
        Type impl;
        object instance;
        // Only an instance that already exists is reset. A service that is registered but not yet
        // resolved is not created by Reset.
        if (_types.TryGetValue(typeof(T), out impl) && _instances.TryGetValue(impl, out instance))
            ((IResettable)instance).Reset();
    }

    public void UnRegister<T>() where T : class
    {
        Type impl;
        if (!_types.TryGetValue(typeof(T), out impl))
            return;
        _types.Remove(typeof(T));
        _registeredTypes.Remove(typeof(T));
        // The instance is removed only when no other service type still maps to its
        // implementation. Unregistering ITimersService keeps the TimersService object for
        // IModelTimersService. A removed instance is dropped, not disposed.
        if (!_types.ContainsValue(impl))
            _instances.Remove(impl);
    }

    public string GetServiceNames()
    {
        // The list includes every registered key, the container's own IServiceContainer among
        // them, sorted by short type name.
        return string.Join(", ", _types.Keys.Select(t => t.Name).OrderBy(n => n).ToArray());
    }

    public void UnRegisterAll()
    {
        // Values are copied before the loop so the dictionary is not being walked while Dispose
        // calls run. The container skips itself.
        foreach (object instance in _instances.Values.ToList())
        {
            IDisposable disposable = instance as IDisposable;
            if (disposable != null && !ReferenceEquals(instance, this))
                disposable.Dispose();
        }
        _types.Clear();
        _instances.Clear();
        _registeredTypes.Clear();
        // The self entries are added back so the container can still resolve IServiceContainer
        // after the clear.
        _types[typeof(IServiceContainer)] = typeof(Container);
        _instances[typeof(Container)] = this;
    }

    public object UseDebug(Type type)
    {
        return Resolve(type);
    }

    private object Resolve(Type type)
    {
        Type impl;
        if (!_types.TryGetValue(type, out impl))
            throw new InvalidOperationException("Service is not registered: " + type.Name);
        object instance;
        // Once the first call creates and stores an instance, later calls return it.
        if (_instances.TryGetValue(impl, out instance))
            return instance;
        instance = Create(impl);
        // The instance is stored before SetContainer and OnContainerSet. If a service asks for
        // itself, or for something that leads back to it, during setup, it gets this same object,
        // not a second one.
        _instances[impl] = instance;
        IServiceBase service = instance as IServiceBase;
        if (service != null)
        {
            service.SetContainer(this);
            service.OnContainerSet();
        }
        return instance;
    }

    private object Create(Type impl)
    {
        if (typeof(Component).IsAssignableFrom(impl))
        {
            // [CreateMonoObject] names the object (several services may share one) and whether it
            // outlives scene loads; otherwise the service gets its own lasting object.
            CreateMonoObjectAttribute place = (CreateMonoObjectAttribute)Attribute.GetCustomAttribute(impl, typeof(CreateMonoObjectAttribute));
            // With the attribute, an existing object of that name is found and shared. Without it,
            // a new object named after the type is always made.
            string name = place != null ? place.ObjectName : impl.Name;
            GameObject go = place != null ? GameObject.Find(name) : null;
            if (go == null)
            {
                go = new GameObject(name);
                // DontDestroyOnLoad is applied only to newly made objects. An object found by name
                // keeps its current state.
                if (place == null || place.DontDestroyOnLoad)
                    UnityEngine.Object.DontDestroyOnLoad(go);
            }
            return go.AddComponent(impl);
        }
        // A public constructor taking IServiceContainer is preferred and receives this container.
        // Otherwise the parameterless constructor is used, and it may be non-public because
        // nonPublic is true.
        var withContainer = impl.GetConstructor(new[] { typeof(IServiceContainer) });
        if (withContainer != null)
            return withContainer.Invoke(new object[] { this });
        return Activator.CreateInstance(impl, true);
    }
}
