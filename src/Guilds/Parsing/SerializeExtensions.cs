// Model serialization helper: an object as JSON text.
using Newtonsoft.Json;

namespace Guilds.Parsing
{
    public static class SerializeExtensions
    {
        public static string Serialize(this object value, Formatting formatting)
        {
            return JsonConvert.SerializeObject(value, formatting);
        }
    }
}
