/*
 * Service container: types are registered as interface and implementation pairs and resolved
 * through Use or UseMany, with reset, unregistering and name listing. Instance registration and
 * debug lookup by Type are marked obsolete, so the compiler warns where they are used.
 */
using System;
using System.Collections.Generic;

public interface IServiceContainer : IServiceBase {

    bool IsRegistred<T>();
    void RegisterType<TInterface, TImplementation>();
    bool TypeIsRegistered<TInterface>();

	[Obsolete("Отказываемся от регистрации инстансов, больше нельзя использовать!")]
	void RegisterInstance<T>(T service) where T : class, IServiceBase;
    T Use<T>() where T : class, IServiceBase;
    IEnumerable<T> UseMany<T>() where T : class, IServiceBase;

    void Reset<T>() where T : class, IServiceBase, IResettable;

    void UnRegister<T>() where T : class;

    string GetServiceNames();

    void UnRegisterAll();

    [Obsolete("Use only in test purpose!")]
    object UseDebug(Type type);
}
