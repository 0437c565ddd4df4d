// Stand-in for UniWeb's URL helpers: reads "key=value&key=value" text into a dictionary.
using System;
using System.Collections.Generic;

namespace HTTP
{
    public class URL
    {
        /// <summary>
        /// Pairs are split on '&amp;' and on the first '='; keys and values are URL-decoded. A pair
        /// without '=' gets an empty value; a repeated key keeps its last value.
        /// </summary>
        public static Dictionary<string, string> KeyValue(string queryString)
        {
            var result = new Dictionary<string, string>();
            foreach (string pair in queryString.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                result[Uri.UnescapeDataString(key.Trim().Replace('+', ' '))] = Uri.UnescapeDataString(value.Trim().Replace('+', ' '));
            }
            return result;
        }
    }
}
