// Global guild model (a data-center model; nothing reads it yet).
public class GlobalGuildModel : IDataCenterModel
{
}
