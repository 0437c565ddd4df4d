// GUI framework: makes view models with the container and this factory
// (the constructor (container, factory) that every view model has).
using System;
using System.Reflection;

public class ViewModelFactory : ServiceBase, IViewModelFactory
{
    public T CreateViewModel<T>() where T : class, IViewModel
    {
        return (T)CreateViewModel(typeof(T));
    }

    public IViewModel CreateViewModel(Type t)
    {
        foreach (ConstructorInfo ctor in t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            ParameterInfo[] ps = ctor.GetParameters();
            if (ps.Length == 2 && ps[0].ParameterType.IsInstanceOfType(Container) && ps[1].ParameterType.IsAssignableFrom(typeof(ViewModelFactory)))
                return (IViewModel)ctor.Invoke(new object[] { Container, this });
        }
        return (IViewModel)Activator.CreateInstance(t, true);
    }
}
