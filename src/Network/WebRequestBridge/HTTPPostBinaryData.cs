// Binary form part: a file sent in a POST form.
namespace Network.WebRequestBridge
{
    public class HTTPPostBinaryData
    {
        public HTTPPostBinaryData(string name, byte[] data, string fileName)
        {
            Name = name;
            Data = data;
            FileName = fileName;
        }

        public string Name { get; private set; }
        public byte[] Data { get; private set; }
        public string FileName { get; private set; }
    }
}
