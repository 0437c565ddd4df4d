// BattlePlayerInfo: who a fight picked on the league map is against - the league member's id, name and level.
using Guilds.Models;

public class BattlePlayerInfo
{
    public BattlePlayerInfo(UserId id, string name, int level)
    {
        Id = id;
        Name = name;
        Level = level;
    }

    public UserId Id { get; private set; }
    public string Name { get; private set; }
    public int Level { get; private set; }
}
