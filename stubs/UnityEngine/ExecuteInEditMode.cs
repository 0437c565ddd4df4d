// Stand-in for the Unity engine: ExecuteInEditMode, an editor-only marker.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
