// JSON helper, over Newtonsoft.Json. The untyped Deserialize gives plain
// values: objects as Dictionary<string, object>, arrays as List<object>, integers as long.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Utils
{
    public static class JsonUtils
    {
        public static string Serialize(object data)
        {
            // Formatting.None gives compact text without indentation.
            return Serialize(data, Formatting.None);
        }

        public static string Serialize(object data, Formatting formatting)
        {
            return JsonConvert.SerializeObject(data, formatting);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>A script value read into T, through its JSON text.</summary>
        public static T Deserialize<T>(AJSValue value)
        {
            // Makes a round trip: JSCoreFactory.JSON writes the script value out as JSON text, and
            // Newtonsoft reads that text into T.
            return Deserialize<T>(new JSCoreFactory.JSON().ToString(value));
        }

        public static object Deserialize(string json)
        {
            // JToken.Parse throws a JsonReaderException on malformed text.
            return ToPlain(JToken.Parse(json));
        }

        /// <summary>
        /// Works recursively: {"a":[1,null]} becomes a dictionary whose "a" is a list holding 1L
        /// and null.
        /// </summary>
        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                        map[property.Name] = ToPlain(property.Value);
                    return map;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token)
                        list.Add(ToPlain(item));
                    return list;
                // JSON null and undefined both become a C# null.
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // Any other token gives its JValue's raw value: a string, a long, a double or
                    // a bool.
                    return ((JValue)token).Value;
            }
        }
    }
}
