// String helpers: member names in snake case ("DragonNotFound" is "dragon_not_found").
using System.Text;

namespace Utils
{
    public static class StringExtensions
    {
        public static string ToSnakeCase(this string value)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                // Adds an underscore before every uppercase letter except the first one or one
                // that follows an underscore. "HTTPCode" becomes "h_t_t_p_code". A null string
                // throws.
                if (char.IsUpper(value[i]) && i > 0 && value[i - 1] != '_')
                    result.Append('_');
                result.Append(char.ToLowerInvariant(value[i]));
            }
            return result.ToString();
        }
    }
}
