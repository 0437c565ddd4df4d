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

        /// <summary>Starts making an asset bundle from the body.</summary>
        public UnityEngine.AssetBundleCreateRequest AssetBundleCreateRequest()
        {
            return UnityEngine.AssetBundle.CreateFromMemory(Bytes);
        }
    }
}
