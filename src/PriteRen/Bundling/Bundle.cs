// Bundle folder of an asset: the directory the asset sits in inside its
// bundle ("dir" in the content list), as "/a/b", or empty for the bundle's root.
namespace PriteRen.Bundling
{
    public class Bundle
    {
        public Bundle(string dir)
        {
            Dir = string.IsNullOrEmpty(dir) ? string.Empty : "/" + dir.Replace('\\', '/').Trim('/');
        }

        public string Dir { get; private set; }

        public override string ToString()
        {
            return Dir;
        }
    }
}
