using System;

/// <summary>
/// Tab of the tournament dialog.
/// </summary>
public interface IDLFTournamentTabBase : IView, IDisposable
{
    /// <summary>
    /// Receives the owning dialog mediator; dispose the tab when finished.
    /// </summary>
    void Init(DLFDialogTournamentMediator dLFDialogTournamentMediator);
}
