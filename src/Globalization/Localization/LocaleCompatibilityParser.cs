// Key map parser: the key map is a JSON object with one
// {"asked key": "data key"} object per build kind ("int", "ru"); this takes the one for its kind.
using System.Collections.Generic;
using Utils;

namespace Globalization.Localization
{
    public class LocaleCompatibilityParser
    {
        private readonly LocaleCompatibility.Type _type;
        private readonly ISerializer _serializer;

        public LocaleCompatibilityParser(LocaleCompatibility.Type type, ISerializer serializer)
        {
            _type = type;
            _serializer = serializer;
        }

        public Dictionary<string, string> Parse(string keyMap)
        {
            Dictionary<string, Dictionary<string, string>> all =
                _serializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(keyMap);
            Dictionary<string, string> keys;
            if (all != null && all.TryGetValue(_type.ToString().ToLowerInvariant(), out keys) && keys != null)
                return keys;
            return new Dictionary<string, string>();
        }
    }
}
