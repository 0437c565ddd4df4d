/*
 * Sets up localization from resources already in storage. It builds the key compatibility map from
 * key_map, reads the supported language list, resolves the current culture and saves the locale
 * type, then announces the language list and initializes Locale. Everything runs synchronously
 * inside Start, and a missing resource or a malformed range string throws out of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Assets.Scripts.Common;
using Assets.Scripts.Helpers;
using Garsatia.Core.Config;
using Globalization.Localization;
using UnityEngine;
using Object = UnityEngine.Object;
using Utils;

public class ProcessLocaleTaskBundleReady : ContainerTask
{
    private readonly ISerializer _serializer = new JSONSerializer();

    #region Overriden

    public override void Start()
    {
        base.Start();

        TextAsset keyMap = ResourceStorage.Instance.Get<TextAsset>("key_map");
        if (keyMap == null)
        {
            throw new Exception("No locale key map file in storage");
        }
        var compatibility = new LocaleCompatibility(keyMap.text, new LocaleCompatibilityParser(getCurrentCompatibilityType(Container.Use<IConfig>().IsIntVersion), _serializer));

        // Android, NN_KIDS and iOSHD builds read languagesRu; all other builds read languagesInt.
        var supportedLanguagesResName = "languagesInt";
        bool isRu = Container.Use<IConfig>().BuildTypeId == BuildType.Android ||
                    Container.Use<IConfig>().BuildTypeId == BuildType.NN_KIDS ||
                    Container.Use<IConfig>().BuildTypeId == BuildType.iOSHD;
        if (isRu)
        {
            supportedLanguagesResName = "languagesRu";
        }
        var supportedLanguages = GetSupportedLanguages(supportedLanguagesResName);
        Locale.Instance.SupportedLanguages = supportedLanguages;

        // SupportedLanguages is assigned before this lookup, and the culture lookup is also given
        // the list just parsed.
        var type = Locale.Instance.GetLocaleType(Container);
        var culture = Locale.Instance.GetLanguageByPrefix(type, Container, supportedLanguages);
        LocalizationHelper.CurrentLanguage = culture;
        PlayerPreferences.Locale = type;

        Locale.Instance.PublishSupportedLanguageLoaded();

        Locale.Instance.Initialize(compatibility, culture);
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Reads each language element into a LanguageInfo. Only entries with a native attribute are
    /// kept, and a native name seen before drops the later entry, so two languages sharing one
    /// native name leave just the first.
    /// </summary>
    private List<LanguageInfo> GetSupportedLanguages(string langs)
    {
        TextAsset languagesXml = ResourceStorage.Instance.Get<TextAsset>(langs);
        if (languagesXml == null)
        {
            throw new Exception(String.Format("No {0}.xml file in storage", langs));
        }

        var result = new List<LanguageInfo>();

        var xmlDocument = new XmlDocument();
        // A null resolver keeps the parser from fetching external DTDs or entities.
        xmlDocument.XmlResolver = null;
        byte[] byteArray = Encoding.UTF8.GetBytes(languagesXml.text);
        using (var stream = new MemoryStream(byteArray))
        {
            xmlDocument.Load(stream);

            var nativeNames = new List<string>(); //two languages with the same native name
            XmlNodeList languages = xmlDocument.GetElementsByTagName("language");
            foreach (XmlNode language in languages)
            {
                var languageInfo = new LanguageInfo
                {
                    Name = XMLHelper.ParseXMLAttribute(language, "name"),
                    Shortcut = XMLHelper.ParseXMLAttribute(language, "shortcut"),
                    Culture = XMLHelper.ParseXMLAttribute(language, "culture"),
                    Native = language.Attributes["native"] != null? XMLHelper.ParseXMLAttribute(language, "native") : null,
                    InputRanges = ParseUnicodeRanges(XMLHelper.ParseXMLAttribute(language, "inputRanges"))
                };

                if (languageInfo.Native != null && !nativeNames.Contains(languageInfo.Native))
                {
                    nativeNames.Add(languageInfo.Native);
                    result.Add(languageInfo);
                }
            }
        }
        return result;
    }

    private LocaleCompatibility.Type getCurrentCompatibilityType(bool isIntVersion)
    {
        return isIntVersion ? LocaleCompatibility.Type.Int : LocaleCompatibility.Type.Ru;
    }

    /// <summary>
    /// Splits on commas and then on a single dash, reading both ends as hex. For example,
    /// "0020-007E, 0400-04FF" gives the ranges 0x20 to 0x7E and 0x400 to 0x4FF. A segment without
    /// exactly one dash, including an empty string, throws FormatException, and a non-hex end
    /// throws from Convert.
    /// </summary>
    private UnicodeRange[] ParseUnicodeRanges(string attr)
    {
        var list = new List<UnicodeRange>();
        var ranges = attr.Split(new[] { ',' });
        foreach (var range in ranges)
        {
            var points = range.Trim().Split(new[] { '-' });
            if (points.Length != 2)
            {
                throw new FormatException("Unicode ranges string is in invalid format: " + attr);
            }

            list.Add(new UnicodeRange(Convert.ToInt32(points[0], 16), Convert.ToInt32(points[1], 16)));
        }

        return list.ToArray();
    }

    #endregion
}
