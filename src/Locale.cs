// Localisation: keys to strings from the locale data
// (Resources/Content/locale/common_<language>, a JSON object of key -> text). A key with no text
// comes back as the key itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using Globalization.Localization;
using Newtonsoft.Json;
using UnityEngine;

public partial class Locale : ServiceBase
{
    private const string DATA_PATH = "Content/locale/common_";

    /// <summary>
    /// Set by Instance on first use, or by the first Locale constructed. A later construction does
    /// not replace it.
    /// </summary>
    private static Locale _instance;

    private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
    private readonly HashSet<string> _unsupported = new HashSet<string>();
    private readonly List<Action> _onInitialized = new List<Action>();
    private LocaleCompatibility _compatibility;

    public static Locale Instance
    {
        // Created lazily, so the static Get works even before anything has registered a Locale.
        get { return _instance ?? (_instance = new Locale()); }
    }

    public Locale()
    {
        if (_instance == null)
            _instance = this;
    }

    public static bool IsInitialized
    {
        // Reads _instance directly, so it reports false without creating an instance.
        get { return _instance != null && _instance._initialized; }
    }

    private bool _initialized;

    public static string Get(string key, params object[] args)
    {
        return Instance.GetString(key, args);
    }

    public event Action OnSupportedLocalesLoaded;

    public List<LanguageInfo> SupportedLanguages { get; set; }

    public LanguageInfo CurrentLanguage { get; private set; }

    public string GetString(string id)
    {
        // The compatibility map may translate the requested id into another key. A null key, or a
        // key with no text, falls through to returning the id itself.
        string key = _compatibility != null ? _compatibility.Resolve(id) : id;
        string text;
        if (key != null && _strings.TryGetValue(key, out text))
            return text;
        return id;
    }

    public string GetString(string id, params object[] args)
    {
        string text = GetString(id);
        // Without args the text is returned unformatted, so braces in it stay as written.
        return args == null || args.Length == 0 ? text : string.Format(text, args);
    }

    /// <summary>Runs callback once the locale is initialized (at once when it already is).</summary>
    public void OnInitialized(Action callback)
    {
        // Callbacks added before initialization wait in _onInitialized until Apply runs them.
        if (_initialized)
            callback();
        else
            _onInitialized.Add(callback);
    }

    public void PublishSupportedLanguageLoaded()
    {
        Action handler = OnSupportedLocalesLoaded;
        if (handler != null)
            handler();
    }

    public void AddLocaleStrings(Dictionary<string, string> strings)
    {
        // Later strings overwrite earlier ones with the same key.
        foreach (KeyValuePair<string, string> pair in strings)
            _strings[pair.Key] = pair.Value;
    }

    public void AddUnsupportedLocale(string id)
    {
        _unsupported.Add(id);
    }

    public bool HasUnsupportedLocale(string id)
    {
        return _unsupported.Contains(id);
    }

    public string GetSystemLanguageShortcut()
    {
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
    }

    /// <summary>
    /// SupportedLanguages, the unsupported set and queued callbacks are kept. Callbacks added after
    /// this wait for the next Apply.
    /// </summary>
    public void Reset()
    {
        _strings.Clear();
        _compatibility = null;
        CurrentLanguage = null;
        _initialized = false;
    }

    private void Apply(LocaleCompatibility compatibility, LanguageInfo language)
    {
        _compatibility = compatibility;
        CurrentLanguage = language;
        TextAsset data = Resources.Load(DATA_PATH + language.Shortcut) as TextAsset;
        // A missing asset adds nothing. Apply never clears _strings, so strings from an earlier
        // Apply stay unless Reset ran first.
        if (data != null)
            AddLocaleStrings(JsonConvert.DeserializeObject<Dictionary<string, string>>(data.text));
        _initialized = true;
        // Copying and clearing first means each callback runs once, and the loop is not disturbed
        // if a callback changes the list.
        List<Action> callbacks = new List<Action>(_onInitialized);
        _onInitialized.Clear();
        foreach (Action callback in callbacks)
            callback();
    }
}
