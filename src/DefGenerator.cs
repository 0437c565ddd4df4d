// Definition generator service (IDefGenerator): builds a definition class from its
// part of the definitions through the constructor the class declares.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Garsatia.Core.Config;

public class DefGenerator : ServiceBase, IDefGenerator
{
    private static readonly Type[] DefArgs = { typeof(string), typeof(AJSValue), typeof(IDefGenerator) };
    private static readonly Type[] DefWithContainerArgs = { typeof(string), typeof(AJSValue), typeof(IDefGenerator), typeof(IServiceContainer) };

    public BuildType BuildTypeId
    {
        get { return Use<IConfig>().BuildTypeId; }
    }

    public string CdnURL
    {
        get { return Use<IConfig>().CdnURL; }
    }

    /// <summary>
    /// Calls T(typeId, hash, generator), or T(typeId, hash, generator, container) for the classes that
    /// parse through the container's services.
    /// </summary>
    public T GenerateDefinition<T>(string typeId, AJSValue hash) where T : BaseDefinition
    {
        Type type = ConcreteType(typeof(T), hash);
        ConstructorInfo ctor = type.GetConstructor(DefArgs);
        object[] args = { typeId, hash, this };
        if (ctor == null)
        {
            ctor = type.GetConstructor(DefWithContainerArgs);
            args = new object[] { typeId, hash, this, Container };
        }
        if (ctor == null)
            throw new MissingMethodException(type.Name + " has no definition constructor");
        try
        {
            return (T)ctor.Invoke(args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    /// <summary>
    /// The subclass of baseType that the value's "$metaType" (or its script class) names, as "X" or "XDefinition";
    /// baseType itself when it names none.
    /// </summary>
    private static Type ConcreteType(Type baseType, AJSValue hash)
    {
        if (hash == null || !hash.IsObject)
            return baseType;
        string name = hash.HasProperty("$metaType") ? hash["$metaType"].AsString : hash.TypeName;
        if (string.IsNullOrEmpty(name))
            return baseType;
        foreach (Type type in baseType.Assembly.GetTypes())
            if ((type.Name == name || type.Name == name + "Definition") && baseType.IsAssignableFrom(type) && !type.IsAbstract)
                return type;
        return baseType;
    }
}
