// League view controller in the arena: starts the battle the map enqueued, or
// a fight the player picks among the league's enemies not yet beaten.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DLFLeagueVeiwManagerController : MonoBehaviour
{
    /// <summary>Battle type, enemy league id, enemy name, enemy avatar.</summary>
    public event Action<string, string, string, Texture> OnFightSelected;
    public event Action OnFakeFightSelected;

    /// <summary>True when every enemy of the league's stage is beaten (the league must be updated first).</summary>
    public static bool CheckLeagueFinish()
    {
        return Locator.Player != null && Locator.Player.League != null && Locator.Player.League.IsFinished;
    }

    public List<DLFEnemyModel> AvailableEnemies
    {
        get { return Locator.Player.League.Enemies.Where(e => !e.Beaten).ToList(); }
    }

    /// <summary>The league map is shown; a battle enqueued before the arena loaded starts from it at once.</summary>
    public void Init()
    {
        Locator.Container.Use<IScreenMapServices>().ShowMap();
        IStartBattleProxy proxy = Locator.Container.Use<IStartBattleProxy>();
        if (proxy != null && proxy.BattleEnqueued)
            SelectFight(proxy.BattleType, proxy.EnemyLeagueId.ToString(), proxy.EnemyName, proxy.EnemyAvatar);
    }

    public void SelectFight(string battleType, string enemyLeagueId, string enemyName, Texture enemyAvatar)
    {
        if (OnFightSelected != null)
            OnFightSelected(battleType, enemyLeagueId, enemyName, enemyAvatar);
    }

    public void SelectFakeFight()
    {
        if (OnFakeFightSelected != null)
            OnFakeFightSelected();
    }
}
