// Serializer interface (JSONSerializer implements it).
namespace Utils
{
    public interface ISerializer
    {
        string Serialize<T>(T data);

        T Deserialize<T>(string serializedData);
    }
}
