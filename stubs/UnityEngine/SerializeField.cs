// Stand-in for the Unity engine: SerializeField, marks a private field that a prefab stores.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
