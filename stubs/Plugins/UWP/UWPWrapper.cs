// Stand-in for the UWP wrapper: the reflection and platform calls the code makes through it, done with .NET's own.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace UWP
{
    public static class UWPWrapper
    {
        public static bool IsEnum(Type type)
        {
            return type.IsEnum;
        }

        public static bool IsAbstract(Type type)
        {
            return type.IsAbstract;
        }

        public static bool IsValueType(Type type)
        {
            return type.IsValueType;
        }

        public static bool IsGenericType(Type type)
        {
            return type.IsGenericType;
        }

        public static Type BaseType(Type type)
        {
            return type.BaseType;
        }

        public static bool HasAttribute<T>(MemberInfo member) where T : Attribute
        {
            return Attribute.IsDefined(member, typeof(T), true);
        }

        public static T GetAttribute<T>(MemberInfo member) where T : Attribute
        {
            Attribute[] found = Attribute.GetCustomAttributes(member, typeof(T), true);
            return found.Length > 0 ? (T)found[0] : null;
        }

        public static Delegate CreateDelegate(Type type, object target, MethodInfo method)
        {
            return Delegate.CreateDelegate(type, target, method);
        }

        public static MethodInfo Method(Delegate del)
        {
            return del.Method;
        }

        /// <summary>Frees the assets nothing uses any more; the caller only names who asks.</summary>
        public static void UnloadUnusedAssets(MonoBehaviour caller)
        {
            Resources.UnloadUnusedAssets();
        }

        public static UnicodeCategory GetUnicodeCharCategory(char c)
        {
            return char.GetUnicodeCategory(c);
        }
    }
}
