/*
 * Attribute that maps an enum member or a class to a Type, read back through reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
public class TypeMapAttribute : Attribute
{
    private readonly Type Type;

    public TypeMapAttribute(Type type)
    {
        Type = type;
    }

    public static Type GetTypeByEnum(object member)
    {
        var enumType = member.GetType();

        if (!enumType.IsEnum)
            throw new ArgumentException("T must be an enumerated type");

        // Finds the public static member whose parsed value equals the argument; Single throws if
        // none match, if aliases share the value, or if the member lacks the attribute.
        var currentMember = enumType.GetMembers(BindingFlags.Public | BindingFlags.Static).Single(a => Enum.Parse(enumType, a.Name).Equals(member));
        return ((TypeMapAttribute)currentMember.GetCustomAttributes(typeof(TypeMapAttribute), true).Single()).Type;
    }

    /// <summary>The type a class names with the attribute (a message class its view), or null.</summary>
    public static Type GetTypeByClass(Type type)
    {
        // Inherited attributes count, and null is returned when none is present.
        var map = (TypeMapAttribute)type.GetCustomAttributes(typeof(TypeMapAttribute), true).FirstOrDefault();
        return map == null ? null : map.Type;
    }
};
