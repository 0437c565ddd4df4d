// Forge storage model (a data-center model; nothing reads it yet).
public class ForgeStorageModel : IDataCenterModel
{
}
