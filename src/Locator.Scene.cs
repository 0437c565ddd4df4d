// Old static registry: the scene updater, the native dialog manager and
// the map being visited.
using Guilds.Models;

public static partial class Locator
{
    public static ISceneUpdater Updater
    {
        get { return Get<ISceneUpdater>(); }
        set { Set(value); }
    }

    public static INativeDialogManager DialogManager
    {
        get { return Get<INativeDialogManager>(); }
        set { Set(value); }
    }

    /// <summary>The player whose map is being visited; UserId.Empty at home.</summary>
    public static UserId VisitUserHybridId { get; set; }
}
