// GUI framework: each view type's prefab name on this platform, read from
// its [PlatformSpecificView] attributes; a view without one opens on the prefab named as the type
// less its "Mediator" ending (DialogLoadingMediator -> "DialogLoading").
using System;
using System.Collections.Generic;
using Garsatia.Core.Config;
using Garsatia.Gui;

public class GuiMediatorsMap : Dictionary<Type, string>
{
    private static GuiMediatorsMap _shared;

    /// <summary>The map views are created from; GUIManager.AddToMap adds to it.</summary>
    public static GuiMediatorsMap Shared
    {
        get { return _shared ?? (_shared = new GuiMediatorsMap()); }
    }

    public GuiMediatorsMap() : this(CurrentPlatform())
    {
    }

    public GuiMediatorsMap(RunPlatform platform)
    {
        foreach (Type type in typeof(GuiMediatorsMap).Assembly.GetTypes())
        {
            if (type.IsAbstract || type.ContainsGenericParameters || !typeof(UnityEngine.MonoBehaviour).IsAssignableFrom(type))
                continue;
            string prefab = PlatformSpecificViewAttribute.Find(type, platform);
            if (prefab == null && (typeof(GuiMediatorBase).IsAssignableFrom(type) || typeof(IView).IsAssignableFrom(type)))
                prefab = type.Name.EndsWith("Mediator") ? type.Name.Substring(0, type.Name.Length - "Mediator".Length) : type.Name;
            if (prefab != null)
                this[type] = prefab;
        }
    }

    // The platform the player runs on; the editor and desktops count as Develop.
    private static RunPlatform CurrentPlatform()
    {
        switch (UnityEngine.Application.platform)
        {
            case UnityEngine.RuntimePlatform.Android:
                return RunPlatform.Android;
            case UnityEngine.RuntimePlatform.IPhonePlayer:
                return RunPlatform.iOS;
            default:
                return RunPlatform.Develop;
        }
    }
}
