// GUI framework: marks a field that is filled from the service container.
using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
    /// <summary>Sets every [Inject] field of the target to the container's service of its type.</summary>
    public static void InjectInto(object target, IServiceContainer container)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsDefined(typeof(InjectAttribute), false))
#pragma warning disable 618
                    f.SetValue(target, container.UseDebug(f.FieldType));
#pragma warning restore 618
            }
        }
    }
}
