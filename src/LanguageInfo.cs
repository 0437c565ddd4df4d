// Language entry (from the languages list): names, shortcut, culture and
// the characters its text input allows.
using System.Linq;
using Globalization.Localization;

public class LanguageInfo
{
    public string Name { get; set; }
    public string Shortcut { get; set; }
    public string Culture { get; set; }
    public string Native { get; set; }
    public UnicodeRange[] InputRanges { get; set; }

    /// <summary>Any character when the language names no ranges.</summary>
    public bool IsCharInputAllowed(char c)
    {
        return InputRanges == null || InputRanges.Length == 0 || InputRanges.Any(r => r.Contains(c));
    }
}
