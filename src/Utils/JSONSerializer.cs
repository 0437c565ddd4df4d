/*
 * Converts objects to and from JSON through JsonUtils, writing compact output without indentation.
 */
using Newtonsoft.Json;

namespace Utils
{
	public class JSONSerializer : ISerializer
	{
        public string Serialize<T>(T data)
		{
			return JsonUtils.Serialize(data, Formatting.None);
		}

        public T Deserialize<T>(string serializedData)
		{
			return JsonUtils.Deserialize<T>(serializedData);
		}
	}
}
