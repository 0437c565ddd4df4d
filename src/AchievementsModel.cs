// Achievements model (a data-center model; nothing reads it yet).
public class AchievementsModel : IDataCenterModel
{
}
