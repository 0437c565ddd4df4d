// Stand-in for the Unity engine: TextAsset, a text or binary file loaded as an asset.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] mBytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            mBytes = bytes;
        }

        public string text { get { return Decode(mBytes); } }

        public byte[] bytes { get { return mBytes; } }

        public override string ToString() { return text; }

        // UTF-8, without a byte order mark.
        internal static string Decode(byte[] data)
        {
            if (data == null) return "";
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }
}
