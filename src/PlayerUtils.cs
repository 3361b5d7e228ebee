/*
 * Reads PlayerPrefs values, returning the given default when a key is absent, and writes them one
 * key at a time.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs with defaults, saved at once.
/// </summary>
public static class PlayerUtils
{
    public static int GetInt(string key, int defaultVal)
    {
        return PlayerPrefs.GetInt(key, defaultVal);
    }

    public static float GetFloat(string key, float defaultVal)
    {
        return PlayerPrefs.GetFloat(key, defaultVal);
    }

    public static string GetString(string key, string defaultVal)
    {
        return PlayerPrefs.GetString(key, defaultVal);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Each setter calls PlayerPrefs.Save right after setting, so every write is flushed to
        // storage at once rather than left for application quit.
        PlayerPrefs.Save();
    }

    public static void Save(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    public static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
