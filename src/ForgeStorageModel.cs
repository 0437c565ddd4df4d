// Stand-in for the game's forge storage model (a data-center model; nothing reads it yet).
public class ForgeStorageModel : IDataCenterModel
{
}
