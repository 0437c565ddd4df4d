// DLFBattleModel: the battle in progress (player.battle): its dragons, whose turn, the cooldowns and the log.
using System;
using System.Collections.Generic;

public class DLFBattleModel
{
    private readonly Queue<Pair<string, AJSValue>> mBattleLog = new Queue<Pair<string, AJSValue>>();
    private int mLogCount;

    /// <summary>Each new log entry, [key, data], in the order the shared logic wrote them.</summary>
    public event Action<Pair<string, AJSValue>> OnBattleLogChanged;

    public int LogCount { get { return mLogCount; } }
    public string BattleType { get; private set; }
    public string EnemyId { get; private set; }
    public string Turn { get; private set; }
    /// <summary>"player" or "enemy" once the battle is over, null before.</summary>
    public string Winner { get; private set; }
    public string mCurPlayerDragon;
    public string mCurEnemyDragon;
    public Dictionary<string, DLFBattleDragonModel> Dragons = new Dictionary<string, DLFBattleDragonModel>();
    public Dictionary<string, DLFBattleDragonModel.SelectedBattleSkill> super_skills_cooldown = new Dictionary<string, DLFBattleDragonModel.SelectedBattleSkill>();

    /// <summary>Takes the stored battle; log entries not seen before are told to OnBattleLogChanged, or queued while it has no listener.</summary>
    public void Update(AJSValue value)
    {
        BattleType = value["battle_type"].AsString;
        EnemyId = value["enemy_id"].AsString;
        Turn = value["turn"].AsString;
        Winner = value.HasProperty("winner") && !value["winner"].IsNull ? value["winner"].AsString : null;
        mCurPlayerDragon = value["cur_player_dragon"].AsString;
        mCurEnemyDragon = value["cur_enemy_dragon"].AsString;
        Dragons.Clear();
        foreach (string id in value["dragons"].GetPropertyNames())
            Dragons[id] = DLFBattleDragonModel.Parse(value["dragons"][id]);
        super_skills_cooldown = ParseCooldowns(value["super_skills_cooldown"]);
        List<AJSValue> log = value["log"].ToList();
        for (; mLogCount < log.Count; mLogCount++)
        {
            Pair<string, AJSValue> entry = new Pair<string, AJSValue>(log[mLogCount][0].AsString, log[mLogCount][1]);
            // Queued until a listener (the DLFBattlePlayer holding this queue) takes each new entry itself.
            if (OnBattleLogChanged != null)
                OnBattleLogChanged(entry);
            else
                mBattleLog.Enqueue(entry);
        }
    }

    public static Dictionary<string, DLFBattleDragonModel.SelectedBattleSkill> ParseCooldowns(AJSValue value)
    {
        var result = new Dictionary<string, DLFBattleDragonModel.SelectedBattleSkill>();
        if (value != null && !value.IsNull)
            foreach (string id in value.GetPropertyNames())
                result[id] = new DLFBattleDragonModel.SelectedBattleSkill { skill_id = id, coolDown = value[id]["coolDown"].AsInt };
        return result;
    }

    /// <summary>The entries not yet handed out; DLFBattlePlayer takes them over.</summary>
    public Queue<Pair<string, AJSValue>> GetBattleLogQueue()
    {
        return mBattleLog;
    }

    /// <summary>The dragons on the same side as the given one.</summary>
    public Dictionary<string, DLFBattleDragonModel> GetAllDragonsInTeam(string dragonId)
    {
        string team = Dragons[dragonId].team;
        var result = new Dictionary<string, DLFBattleDragonModel>();
        foreach (KeyValuePair<string, DLFBattleDragonModel> pair in Dragons)
            if (pair.Value.team == team)
                result.Add(pair.Key, pair.Value);
        return result;
    }
}
