// DLFLeagueModel: the player's league (player.league): its stage and its members to fight.
using System;
using System.Collections.Generic;
using System.Linq;

public class DLFLeagueModel
{
    public event Action OnLeagueUpdated;

    public int Stage { get; private set; }
    public List<DLFEnemyModel> Enemies { get; private set; }

    public DLFLeagueModel()
    {
        Enemies = new List<DLFEnemyModel>();
    }

    /// <summary>True once every member has been beaten: DLFUpdateLeague then opens the next stage. With no league yet it is not finished (the arena asks for the first).</summary>
    public bool IsFinished
    {
        get { return Enemies.Count > 0 && Enemies.All(e => e.Beaten); }
    }

    public void Update(AJSValue value)
    {
        Stage = value.HasProperty("stage") ? value["stage"].AsInt : 0;
        Enemies = new List<DLFEnemyModel>();
        if (value.HasProperty("enemies"))
            foreach (string id in value["enemies"].GetPropertyNames())
                Enemies.Add(DLFEnemyModel.Parse(value["enemies"][id]));
        if (OnLeagueUpdated != null)
            OnLeagueUpdated();
    }
}
