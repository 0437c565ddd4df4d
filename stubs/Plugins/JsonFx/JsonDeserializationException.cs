// Stand-in for JsonFx.Json's JsonDeserializationException: the text given to JsonReader is not JSON.
using System;

namespace JsonFx.Json
{
    public class JsonDeserializationException : Exception
    {
        public JsonDeserializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
