// Old static registry. Its service properties read and write the service
// container (Locator.Container), so old and new code share one instance of each service; the
// plain flags and scene objects are kept here.
using System;
using UnityEngine;

public static partial class Locator
{
    private static IServiceContainer _container;

    /// <summary>The container the boot registers its services in (one is made on first use).</summary>
    public static IServiceContainer Container
    {
        get { return _container ?? (_container = CoreServices.Create()); }
        set { _container = value; }
    }

    private static T Get<T>() where T : class, IServiceBase
    {
        return Container.IsRegistred<T>() ? Container.Use<T>() : null;
    }

    private static void Set<T>(T value) where T : class, IServiceBase
    {
        if (value == null)
            Container.UnRegister<T>();
        else
            Container.RegisterInstance<T>(value);
    }

    public static bool HasError { get; set; }

    public static bool InCombat { get; set; }

    public static bool ShouldReloadAfterLoaded { get; set; }

    public static MonoBehaviour Core { get; set; }

    public static MonoBehaviour MainEntry { get; set; }

    public static MonoBehaviour BattleSceneManager { get; set; }

    public static Action QuestHintAction { get; set; }
}
