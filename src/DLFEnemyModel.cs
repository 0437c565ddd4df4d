// DLFEnemyModel: one member of the player's league (player.league.enemies.<id>) and its team.
using System.Collections.Generic;
using Guilds.Models;

public class DLFEnemyModel
{
    public UserId Id { get; private set; }
    public string Name { get; private set; }
    public int Level { get; private set; }
    public bool Beaten { get; private set; }
    /// <summary>Each team dragon's type id and level.</summary>
    public List<KeyValuePair<string, int>> Team { get; private set; }

    /// <summary>The member as a player of the game; a league member is named by its user id.</summary>
    public UserId PlayerID { get { return Id; } }
    /// <summary>The social network icon (social_sprite); none for a member the shared logic made up.</summary>
    public string SocialSpriteName { get; private set; }
    /// <summary>The member's guild; the shared logic's league members have none.</summary>
    public IGuildInfo Guild { get; private set; }
    public Emblem GuildEmblem { get { return Guild == null ? null : Guild.Emblem; } }

    public static DLFEnemyModel Parse(AJSValue value)
    {
        DLFEnemyModel enemy = new DLFEnemyModel();
        enemy.Id = new UserId(value["id"].AsString);
        enemy.Name = value["name"].AsString;
        enemy.Level = value["level"].AsInt;
        enemy.Beaten = value["beaten"].AsBool;
        enemy.SocialSpriteName = value.HasProperty("social_sprite") ? value["social_sprite"].AsString : null;
        enemy.Team = new List<KeyValuePair<string, int>>();
        foreach (AJSValue dragon in value["team"].ToList())
            enemy.Team.Add(new KeyValuePair<string, int>(dragon["type_id"].AsString, dragon["level"].AsInt));
        return enemy;
    }
}
