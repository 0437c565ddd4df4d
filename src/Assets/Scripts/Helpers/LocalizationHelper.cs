// Localisation helper: the language the player's interface is in.
namespace Assets.Scripts.Helpers
{
    public static class LocalizationHelper
    {
        public static LanguageInfo CurrentLanguage { get; set; }
    }
}
