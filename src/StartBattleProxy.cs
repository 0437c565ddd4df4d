// IStartBattleProxy service: keeps the battle (or league screen) asked for on the map until the arena scene has loaded.
using Guilds.Models;
using UnityEngine;

public class StartBattleProxy : ServiceBase, IStartBattleProxy
{
    public bool LeagueZoomMode { get; private set; }
    public bool LeagueEnqueued { get; private set; }
    public bool BattleEnqueued { get; private set; }
    public Texture PlayerAvatar { get; private set; }
    public Texture EnemyAvatar { get; private set; }
    public string EnemyName { get; private set; }
    public UserId EnemyLeagueId { get; private set; }
    public string BattleType { get; private set; }

    public void EnqueueBattle(string battleType, UserId enemyLeagueId, string enemyName, Texture enemyAvatar, Texture playerAvatar, bool leagueZoomMode)
    {
        BattleType = battleType;
        EnemyLeagueId = enemyLeagueId;
        EnemyName = enemyName;
        EnemyAvatar = enemyAvatar;
        PlayerAvatar = playerAvatar;
        LeagueZoomMode = leagueZoomMode;
        BattleEnqueued = true;
    }

    public void EnqueueShowLeague()
    {
        LeagueEnqueued = true;
    }

    /// <summary>The arena is up: the queued battle is handed over; its type, enemy and avatars stay readable for the battle.</summary>
    public void BattleSceneLoaded()
    {
        BattleEnqueued = false;
    }

    public void ClearZoomMode()
    {
        LeagueZoomMode = false;
    }

    public void ClearShowLeague()
    {
        LeagueEnqueued = false;
    }
}
