/*
 * Localization view service. It initializes from a compatibility setting and a current language,
 * and it holds the supported languages. It returns localized strings by key or id, with optional
 * format arguments, and accepts extra strings at runtime. It keeps unsupported locale ids and
 * resolves language info by shortcut, the default language, or the current language shortcut
 * through a passed service container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Globalization.Localization;

public interface ILocale : IViewService
{
    bool IsInitialized { get; }

    List<LanguageInfo> SupportedLanguages { get; set; }

    LanguageInfo CurrentLanguage { get; }

    string Get(string key, params object[] args);

    string GetSystemLanguageShortcut();

    event Action OnSupportedLocalesLoaded;

    void Initialize(LocaleCompatibility compatibility, LanguageInfo curLanguageInfo);

    void Reset();

    /**
     * registers locale ids that cause 
     */
    void AddUnsupportedLocale(string id);

    /**
     * returns whether a given locale id is known
     * to cause problems when loading them on a server
     */
    bool HasUnsupportedLocale(string id);

    void AddLocaleStrings(Dictionary<string, string> strings);

    string GetString(string id);

    string GetString(string id, params object[] args);

    void PublishSupportedLanguageLoaded();

    LanguageInfo GetLanguageInfoByShortcut(string shortcut, IServiceContainer container);

    LanguageInfo GetDefaultLanguageInfo(IServiceContainer container);

    string GetCurrentLanguageShortcut(IServiceContainer container);
}
