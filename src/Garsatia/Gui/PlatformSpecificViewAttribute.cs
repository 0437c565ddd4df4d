// GUI framework: the prefab a view opens on, for the platforms in the mask.
using System;
using Garsatia.Core.Config;

namespace Garsatia.Gui
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class PlatformSpecificViewAttribute : Attribute
    {
        public PlatformSpecificViewAttribute(RunPlatform platforms, Type viewType, string prefabName)
        {
            Platforms = platforms;
            ViewType = viewType;
            PrefabName = prefabName;
        }

        public RunPlatform Platforms { get; private set; }

        public Type ViewType { get; private set; }

        public string PrefabName { get; private set; }

        /// <summary>The prefab name for the platform from the view's attributes, or null.</summary>
        public static string Find(Type viewType, RunPlatform platform)
        {
            foreach (PlatformSpecificViewAttribute a in viewType.GetCustomAttributes(typeof(PlatformSpecificViewAttribute), false))
            {
                if ((a.Platforms & platform) != 0)
                    return a.PrefabName;
            }
            return null;
        }
    }
}
