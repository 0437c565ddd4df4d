// Stand-in for JsonFx.Json's JsonReader: parses JSON with Newtonsoft.Json into plain objects.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonFx.Json
{
    public class JsonReader
    {
        /// <summary>
        /// Objects come back as Dictionary&lt;string, object&gt;, arrays as object[], whole numbers as
        /// int (long when too big for int), other numbers as double.
        /// </summary>
        public static object Deserialize(string value)
        {
            JToken token;
            try
            {
                using (var reader = new JsonTextReader(new StringReader(value)))
                {
                    // Dates stay strings, as JsonFx leaves them.
                    reader.DateParseHandling = DateParseHandling.None;
                    token = JToken.ReadFrom(reader);
                }
            }
            catch (JsonException e)
            {
                throw new JsonDeserializationException(e.Message, e);
            }
            return ToPlain(token);
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        dict[property.Name] = ToPlain(property.Value);
                    }
                    return dict;
                case JTokenType.Array:
                    var array = (JArray)token;
                    // Unlike JsonFx, which returns a typed array such as int[] or string[] when
                    // every item has the same type, this stub always builds an object[].
                    var items = new object[array.Count];
                    for (int i = 0; i < items.Length; i++)
                    {
                        items[i] = ToPlain(array[i]);
                    }
                    return items;
                case JTokenType.Integer:
                    object number = ((JValue)token).Value;
                    if (number is long && (long)number >= int.MinValue && (long)number <= int.MaxValue)
                    {
                        return (int)(long)number;
                    }
                    return number;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
