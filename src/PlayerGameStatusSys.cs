/*
 * Wraps PlayerPrefs with typed getters and setters. Bools are stored as 1 or 0 ints. DateTime
 * values and arrays go through Get<T> and Set<T>. Flush writes all pending values to storage.
 */
using System;
using UnityEngine;

/// <summary>
/// Saved values over PlayerPrefs; dates are stored as comma-separated ticks.
/// </summary>
public static class PlayerGameStatusSys
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        // Any stored int other than 0 reads back as true.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Flush()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// T is DateTime or DateTime[].
    /// </summary>
    public static T Get<T>(string key, T defaultValue = default(T))
    {
        // A missing key returns the caller's default without parsing anything.
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }
        DateTime[] dates = Array.ConvertAll(PlayerPrefs.GetString(key).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), t => new DateTime(long.Parse(t)));
        if (typeof(T) == typeof(DateTime))
        {
            // Asking for a single DateTime returns the first stored date, so a key written with an
            // array reads back as its first element.
            return (T)(object)dates[0];
        }
        return (T)(object)dates;
    }

    public static void Set<T>(string key, T value)
    {
        // A DateTime[] is stored as it is, and any other value is unboxed as one DateTime. For
        // example, dates with Ticks 5 and 9 are stored as the string "5,9", and a single date with
        // Ticks 5 as "5".
        DateTime[] dates = value as DateTime[] ?? new DateTime[] { (DateTime)(object)value };
        PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(dates, d => d.Ticks.ToString())));
    }
}
