// Stand-in for the UWP wrapper's reflection extensions: attribute look-ups on members and types, done with .NET's own.
using System;
using System.Reflection;

namespace UWP
{
    public static class UWPExtensions
    {
        public static bool HasAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return UWPWrapper.HasAttribute<T>(member);
        }

        public static T GetAttribute<T>(this MemberInfo member) where T : Attribute
        {
            return UWPWrapper.GetAttribute<T>(member);
        }
    }
}
