// Raw loader: a request loader read as plain text (RawData).
namespace PriteRen.Loading
{
    public class RawLoader : RequestLoader
    {
    }
}
