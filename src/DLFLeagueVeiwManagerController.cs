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

    /// <summary>The league map is shown; a battle enqueued before the arena loaded starts from it at once (once: the proxy is told it is handed over).</summary>
    public void Init()
    {
        Locator.Container.Use<IScreenMapServices>().ShowMap();
        StartEnqueuedBattle();
    }

    private void StartEnqueuedBattle()
    {
        IStartBattleProxy proxy = Locator.Container.Use<IStartBattleProxy>();
        if (proxy != null && proxy.BattleEnqueued)
        {
            proxy.BattleSceneLoaded();
            SelectFight(proxy.BattleType, proxy.EnemyLeagueId.ToString(), proxy.EnemyName, proxy.EnemyAvatar);
        }
    }

    /// <summary>The league map's islands on its panel's grid, one an enemy not yet beaten; a tap shows the member's popup, whose fight is enqueued and started as the map's.</summary>
    public void ShowIslands(GameObject map)
    {
        DLFMemberInfoMediator memberInfo = GuiManager.I.CreateView<DLFMemberInfoMediator>(map);
        NGUITools.SetActive(memberInfo.gameObject, false);
        memberInfo.OnFightSelected += (battleType, enemy) =>
        {
            Locator.Container.Use<IStartBattleProxy>().EnqueueBattle(battleType, enemy.Id, enemy.Name, null, null, false);
            StartEnqueuedBattle();
        };
        UIGrid islands = map.GetComponentInChildren<UIGrid>();
        foreach (DLFEnemyModel enemy in AvailableEnemies)
        {
            DLFLeagueIslandMediator island = GuiManager.I.CreateView<DLFLeagueIslandMediator>(islands.gameObject);
            island.ViewModel.Enemy = enemy;
            island.OnClick += i => memberInfo.Refresh(i.ViewModel.Enemy, i.transform, i);
        }
        islands.Reposition();
    }

    /// <summary>A fight without its energy (IScreenMapServices.GetBattleCost) does not start: the energy window tells why.</summary>
    public void SelectFight(string battleType, string enemyLeagueId, string enemyName, Texture enemyAvatar)
    {
        if (Locator.Player.EnergyModel.Energy < Locator.Container.Use<IScreenMapServices>().GetBattleCost(battleType))
            GuiManager.I.ShowDialog<DialogRestoreEnergyView>();
        else if (OnFightSelected != null)
            OnFightSelected(battleType, enemyLeagueId, enemyName, enemyAvatar);
    }

    public void SelectFakeFight()
    {
        if (OnFakeFightSelected != null)
            OnFakeFightSelected();
    }
}
