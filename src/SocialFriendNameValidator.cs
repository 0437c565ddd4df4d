/*
 * Cleans friend names: one helper drops surrogate chars, the other replaces escape sequences of a
 * backslash, U and four characters with the character they encode, caching each conversion in a
 * static dictionary shared by all calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UWP;

/// <summary>
/// Social friend name configurator.
/// </summary>
public class SocialFriendNameValidator
{
    static Dictionary<string, string> mCodesAndValues = new Dictionary<string, string>();
    
    public SocialFriendNameValidator()
    {}

    public static string RemoveSurrogateSymbols(string _str)
    {
        var filter = new StringBuilder();

        foreach (char c in _str)
        {
            // Both halves of a surrogate pair are reported as Surrogate, so a character made of a
            // pair is dropped whole.
            if (UWPWrapper.GetUnicodeCharCategory(c) != UnicodeCategory.Surrogate)
            {
                filter.Append(c);
            }
        }

        return filter.ToString();
    }

    /// <summary>
    /// From UTF32 to correct symbols
    /// </summary>
    public static string EncodeFromUTF32(string _nameWithUTF32)
    {
        string wraper = _nameWithUTF32;
        var regex = new Regex(@"\\U.{4}");

        var codes = new List<string>();
        foreach (Match match in regex.Matches(wraper))
        {
            if (!mCodesAndValues.ContainsKey(match.Value))
            {
                mCodesAndValues.Add(match.Value, string.Empty);
            }
            codes.Add(match.Value);
        }

        foreach (string item in codes)
        {
            // Empty marks an entry not yet converted or one that failed, so failed codes are tried
            // again on each call.
            if (mCodesAndValues[item] == string.Empty)
            {
                string wraperInner = item;

                wraperInner = wraperInner.Replace("U", string.Empty);
                wraperInner = wraperInner.Replace("\"", string.Empty);
                wraperInner = wraperInner.Replace("\\", string.Empty); 
                
                try
                {
                    // For example \U0041 loses its U and backslash, leaving 0041, parsed as hex
                    // 0x41 and converted to A; text that is not hex leaves the mapping empty, so
                    // the sequence is deleted.
                    int nameCode = int.Parse(wraperInner, NumberStyles.HexNumber);
                    mCodesAndValues[item] = char.ConvertFromUtf32(nameCode);
                }
                catch (System.Exception)
                {
                    mCodesAndValues[item] = string.Empty;
                }
            }
        }

        foreach (string item in codes)
        {
            wraper = wraper.Replace(item, mCodesAndValues[item]);
        }


        // Every double quote left in the name is removed as well.
        wraper = wraper.Replace("\"", string.Empty);

        return wraper;
    }
}
