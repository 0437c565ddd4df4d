/*
 * Maps one bundle name to another name string through GetName.
 */
namespace PriteRen.Loading
{
    public interface IBundleNameProvider : IServiceBase
    {
        string GetName(string bundleName);
    }
}
