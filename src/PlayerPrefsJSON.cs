using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The prefs kept as one JSON text in PlayerPrefs; SetString without save waits for Save.
/// </summary>
public static class PlayerPrefsJSON
{
    private const string PrefsKey = "PlayerPrefsJSON";
    private static Dictionary<string, string> _prefs;

    private static Dictionary<string, string> Prefs
    {
        get { return _prefs ?? (_prefs = JsonMapper.ToObject<Dictionary<string, string>>(PlayerPrefs.GetString(PrefsKey, "{}"))); }
    }

    public static void SetString(string key, string value, bool save)
    {
        Prefs[key] = value;
        if (save)
            Save();
    }

    public static void Save()
    {
        PlayerPrefs.SetString(PrefsKey, JsonMapper.ToJson(Prefs));
        PlayerPrefs.Save();
    }
}
