/*
 * Declares a service that queues a battle or a league display. It exposes the enemy's name, league
 * id and avatar, the player's avatar, the battle type and flags for pending work, with
 * BattleSceneLoaded and the clear methods as follow-up calls.
 */
using Guilds.Models;
using UnityEngine;

public interface IStartBattleProxy : IServiceBase {
    bool LeagueZoomMode { get; }
    bool LeagueEnqueued { get; }
    bool BattleEnqueued { get; }
    Texture PlayerAvatar { get; }
    Texture EnemyAvatar { get; }
    string EnemyName { get; }
    UserId EnemyLeagueId { get; }
    string BattleType { get; }
    void EnqueueBattle(string battleType, UserId enemyLeagueId, string enemyName, Texture enemyAvatar, Texture playerAvatar, bool leagueZoomMode);
    void EnqueueShowLeague();
    void BattleSceneLoaded();
    void ClearZoomMode();
    void ClearShowLeague();
}
