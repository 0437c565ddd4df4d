// Localisation: the ILocale side, which picks the language from the
// stored choice or the config.
using System.Collections.Generic;
using System.Linq;
using Globalization.Localization;

public partial class Locale : ILocale
{
    /// <summary>
    /// The explicit interface members forward to the static flag and to GetString, so ILocale
    /// callers get the same lookup and formatting.
    /// </summary>
    bool ILocale.IsInitialized
    {
        get { return IsInitialized; }
    }

    string ILocale.Get(string key, params object[] args)
    {
        return GetString(key, args);
    }

    /// <summary>
    /// Apply loads the language's strings and runs any callbacks queued through OnInitialized.
    /// </summary>
    public void Initialize(LocaleCompatibility compatibility, LanguageInfo curLanguageInfo)
    {
        Apply(compatibility, curLanguageInfo);
    }

    /// <summary>The stored language choice, or the config's language.</summary>
    public string GetLocaleType(IServiceContainer container)
    {
        string stored = PlayerPreferences.Locale;
        // A null or empty stored choice falls back to the config's shortcut.
        return string.IsNullOrEmpty(stored) ? container.Use<IConfig>().GetLanguageShortcut() : stored;
    }

    public LanguageInfo GetLanguageByPrefix(string prefix, IServiceContainer container, List<LanguageInfo> languages)
    {
        // The first language in list order matches, either by exact shortcut or by a culture that
        // starts with the prefix. For example, prefix "en" matches culture "en-US". A null list or
        // no match gives the default language.
        LanguageInfo found = languages == null ? null : languages.FirstOrDefault(l =>
            l.Shortcut == prefix || (l.Culture != null && prefix != null && l.Culture.StartsWith(prefix)));
        return found ?? GetDefaultLanguageInfo(container);
    }

    public LanguageInfo GetLanguageInfoByShortcut(string shortcut, IServiceContainer container)
    {
        // Only SupportedLanguages is searched, and only by exact shortcut.
        LanguageInfo found = SupportedLanguages == null ? null : SupportedLanguages.FirstOrDefault(l => l.Shortcut == shortcut);
        return found ?? GetDefaultLanguageInfo(container);
    }

    public LanguageInfo GetDefaultLanguageInfo(IServiceContainer container)
    {
        string shortcut = container.Use<IConfig>().GetLanguageShortcut();
        LanguageInfo found = SupportedLanguages == null ? null : SupportedLanguages.FirstOrDefault(l => l.Shortcut == shortcut);
        // The fallback chain is the config's language, then the first supported language, then a
        // new LanguageInfo whose culture is the shortcut. The result is therefore never null.
        if (found == null && SupportedLanguages != null)
            found = SupportedLanguages.FirstOrDefault();
        return found ?? new LanguageInfo { Shortcut = shortcut, Culture = shortcut };
    }

    public string GetCurrentLanguageShortcut(IServiceContainer container)
    {
        // Before Initialize has run, the stored or configured shortcut is reported.
        return CurrentLanguage != null ? CurrentLanguage.Shortcut : GetLocaleType(container);
    }
}
