/*
 * Wraps PlayerPrefs with a tamper check. Each set stores the value, plus a lowercase hex SHA-1 of
 * s_version + value + s_timestamp under the key with "_" in front. Each get returns the default
 * when the key is absent, and 0 or null when the stored hash does not match the value read back.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;


public static class SPPrefs
{
    /// <summary>
    /// Appended after the value in every hash, so changing it or s_version invalidates all saved
    /// hashes.
    /// </summary>
    static string s_timestamp = "9edef4762801132c35c8d6a4ce572d6b";
    static string s_version = "v1.0.0";

    /// <summary>
    /// Recomputes the hash from the value's text form and compares it with the saved "_" + key
    /// entry.
    /// </summary>
    static bool Check(string key, string val)
    {
        string defaut = PlayerPrefs.GetString("_" + key);

        if (defaut == null)
        {
            return false;
        }

        UTF8Encoding encoding = new UTF8Encoding();
        byte[] hashdata = encoding.GetBytes(s_version + val + s_timestamp);
        var provider = new SHA1CryptoServiceProvider();
        byte[] data = provider.ComputeHash(hashdata);
        string hash = BitConverter.ToString(data).Replace("-", string.Empty).ToLower();
        if (hash == defaut) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// A null value deletes the hash entry instead of hashing.
    /// </summary>
    static void CreateS(string key, string val)
    {
        string defaut = "_" + key;
        if (val == null) {
            PlayerPrefs.DeleteKey(defaut);
        } else {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] hashdata = encoding.GetBytes(s_version + val + s_timestamp);
            var provider = new SHA1CryptoServiceProvider();
            byte[] data = provider.ComputeHash(hashdata);
            string hash = BitConverter.ToString(data).Replace("-", string.Empty).ToLower();
            PlayerPrefs.SetString(defaut, hash);
        }
    }

    public static float GetFloat(string key)
    {
        return GetFloat(key, 0f);
    }
    /// <summary>
    /// A key that exists but fails the check returns 0f, not defaultValue.
    /// </summary>
    public static float GetFloat(string key, float defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        var val = PlayerPrefs.GetFloat(key);

        if (Check(key, val.ToString()))
        {
            return val;
        }
        else
        {
            return 0f;
        }
    }

    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public static int GetInt(string key, int defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        var val = PlayerPrefs.GetInt(key);

        if (Check(key, val.ToString()))
        {
            return val;
        }
        else
        {
            return 0;
        }
    }

    public static string GetString(string key)
    {
        return GetString(key, null);
    }

    /// <summary>
    /// A failed check returns null instead of defaultValue, so callers comparing the result to a
    /// string will see no match.
    /// </summary>
    public static string GetString(string key, string defaultValue)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            return defaultValue;
        }

        var val = PlayerPrefs.GetString(key);

        if (Check(key, val))
        {
            return val;
        }
        else
        {
            return null;
        }
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        CreateS(key, value.ToString());
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        CreateS(key, value.ToString());
    }

    /// <summary>
    /// The hash is written after the value, so Check always compares against the latest write made
    /// through this class.
    /// </summary>
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        CreateS(key, value);
    }

    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Only the value key is removed here; the "_" + key hash entry stays behind.
    /// </summary>
    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
