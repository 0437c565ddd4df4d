// Localisation: the old boot's start, from the static Config.
public partial class Locale
{
    /// <summary>The old boot's start: the language the config names, no key map.</summary>
    public void Init()
    {
        Apply(null, new LanguageInfo { Shortcut = Config.Instance.GetLocale() });
    }
}
