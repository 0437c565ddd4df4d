// Stand-in for UniWeb's Response: the body of a finished request.
namespace HTTP
{
    public class Response
    {
        public Response(byte[] bytes)
        {
            Bytes = bytes;
        }

        public byte[] Bytes { get; private set; }

        // Reads the body as an asset bundle, as the engine does with downloaded bytes.
        public UnityEngine.AssetBundleCreateRequest AssetBundleCreateRequest()
        {
            return UnityEngine.AssetBundle.CreateFromMemory(Bytes);
        }
    }
}
