// Stand-in for the game's achievements model (a data-center model; nothing reads it yet).
public class AchievementsModel : IDataCenterModel
{
}
