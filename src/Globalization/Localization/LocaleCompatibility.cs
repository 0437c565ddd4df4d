// Locale key compatibility map: turns a key the code asks for into the key
// the loaded locale data holds for this build (international or Russian).
using System.Collections.Generic;

namespace Globalization.Localization
{
    public class LocaleCompatibility
    {
        public enum Type
        {
            Int,
            Ru
        }

        private readonly Dictionary<string, string> _keys;

        public LocaleCompatibility(string keyMap, LocaleCompatibilityParser parser)
        {
            _keys = parser.Parse(keyMap);
        }

        public string Resolve(string key)
        {
            string mapped;
            return key != null && _keys.TryGetValue(key, out mapped) ? mapped : key;
        }
    }
}
