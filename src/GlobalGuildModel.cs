// Stand-in for the game's global guild model (a data-center model; nothing reads it yet).
public class GlobalGuildModel : IDataCenterModel
{
}
