// Battles: the player's battle in progress, kept from the storage's player.battle.
public class Battles
{
    public DLFBattleModel CurrentBattle { get; private set; }

    /// <summary>A battle value from the storage; null or a new battle after a finished one starts over.</summary>
    public void Update(AJSValue value)
    {
        if (value == null || value.IsNull)
        {
            CurrentBattle = null;
            return;
        }
        if (CurrentBattle == null || CurrentBattle.Winner != null && value["log"].Size < CurrentBattle.LogCount)
            CurrentBattle = new DLFBattleModel();
        CurrentBattle.Update(value);
    }

    public void ClearCurrentBattle()
    {
        CurrentBattle = null;
    }
}
