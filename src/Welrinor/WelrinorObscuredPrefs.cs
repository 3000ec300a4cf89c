using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Welrinor
{
    /// <summary>
    /// Dates in ObscuredPrefs, kept as the text of DateTime.ToBinary like WelrinorPlayerPrefs does.
    /// </summary>
    public static class WelrinorObscuredPrefs
    {
        public static bool HasKey(string key)
        {
            return ObscuredPrefs.HasKey(key);
        }

        public static DateTime GetDate(string key, DateTime defaultValue = default(DateTime))
        {
            return WelrinorPlayerPrefs.ReadDate(ObscuredPrefs.GetString(key, string.Empty), defaultValue);
        }

        public static void SetDate(string key, DateTime value)
        {
            ObscuredPrefs.SetString(key, WelrinorPlayerPrefs.WriteDate(value));
        }
    }
}
