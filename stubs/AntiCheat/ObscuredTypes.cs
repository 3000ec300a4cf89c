// Stand-in for CodeStage AntiCheat ObscuredTypes: saved values go through PlayerPrefs under the same key, without
// obscuring; ObscuredInt just holds its int.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>A missing (null) key holds nothing: reading it gives the default, writing it is ignored.</summary>
        public static bool HasKey(string key) { return key != null && PlayerPrefs.HasKey(key); }
        public static void DeleteKey(string key) { if (key != null) PlayerPrefs.DeleteKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return key == null ? defaultValue : PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { if (key != null) PlayerPrefs.SetInt(key, value); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return key == null ? defaultValue : PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { if (key != null) PlayerPrefs.SetString(key, value); }
    }

    /// <summary>An int that the real library keeps hidden in memory; here it is held as it is.</summary>
    public struct ObscuredInt
    {
        readonly int value;

        ObscuredInt(int value) { this.value = value; }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }

        public override bool Equals(object obj) { return obj is ObscuredInt o ? o.value == value : obj is int i && i == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
