// Working replacement of the community PlayerPrefsX helper, on top of PlayerPrefs: bools and arrays kept
// as strings of numbers.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;
    public static bool GetBool(string key) => GetBool(key, false);
    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key, "");
        return s == "" ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }
    public static void SetIntArray(string key, int[] values) => PlayerPrefs.SetString(key, string.Join(",", values));
    public static bool[] GetBoolArray(string key) => GetIntArray(key).Select(i => i == 1).ToArray();
    public static void SetBoolArray(string key, bool[] values) => SetIntArray(key, values.Select(b => b ? 1 : 0).ToArray());
}
