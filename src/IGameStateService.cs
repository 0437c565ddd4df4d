using System;
/// <summary>
/// Provides state service.
/// </summary>
public interface IGameStateService : IServiceBase, IClearable
{
    /// <summary>
    /// The previous and current battle scene window types are tracked separately.
    /// </summary>
    EventOnBattleSceneStart PreviousBattleSceneWindow { get; set; }
    EventOnBattleSceneStart OpenBattleSceneWindowType { get; set; }
    /// <summary>
    /// Paired with the ScreenPlayerVisibleChanged event.
    /// </summary>
    bool ScreenPlayerVisible { get; set; }
    /// <summary>
    /// Raised when show player state machine screen changed.
    /// </summary>
    event Action<bool> ScreenPlayerVisibleChanged;
    bool FirstStartFinished { get; set; }
}
