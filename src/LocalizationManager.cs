/*
 * Loads every localized string once, in Awake, from a JSON file in StreamingAssets into a map from
 * key to language to text. It then resolves keys against the current language. Assigning a
 * different CurrentLanguage raises onLanguageChanged so that listeners can refresh their text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Strings from StreamingAssets/localization.json: {"KEY": {"ENGLISH": "...", "RUSSIAN": "..."}}.
/// </summary>
public class LocalizationManager : MonoSingletone<LocalizationManager>
{
    private const string FILE_NAME = "localization.json";
    private const LocalizationLanguageKey FALLBACK_LANGUAGE = LocalizationLanguageKey.ENGLISH;

    public event Action onLanguageChanged;

    private Dictionary<string, Dictionary<string, string>> strings = new Dictionary<string, Dictionary<string, string>>();
    private LocalizationLanguageKey language = FALLBACK_LANGUAGE;

    public LocalizationLanguageKey CurrentLanguage
    {
        get { return language; }
        set
        {
            // Assigning the same language returns early, so listeners are not refreshed for
            // nothing.
            if (language == value) return;
            language = value;
            if (onLanguageChanged != null) onLanguageChanged();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        string path = Path.Combine(Application.streamingAssetsPath, FILE_NAME);
        // If the file is missing, the dictionary stays empty and Get returns every key unchanged.
        if (File.Exists(path))
        {
            strings = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));
        }
    }

    /// <summary>
    /// The current language's string, else the fallback language's, else the key itself.
    /// </summary>
    public string Get(string key)
    {
        Dictionary<string, string> values;
        string text;
        // Language names come from the enum names through ToString, so the JSON keys must match
        // them exactly, for example "RUSSIAN".
        if (key != null && strings.TryGetValue(key, out values)
            && (values.TryGetValue(language.ToString(), out text) || values.TryGetValue(FALLBACK_LANGUAGE.ToString(), out text)))
        {
            return text;
        }
        return key;
    }
}
