using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

namespace Welrinor
{
    /// <summary>
    /// JSON through Newtonsoft.Json that never throws: a failure is logged and the given default comes back.
    /// Reference loops are skipped, so objects that point back at their owner still write out.
    /// </summary>
    public static class WelrinorJsonConvert
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        private static readonly JsonSerializerSettings ignoreNullSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore
        };

        public static string Serialize(object value, string defaultValue = null)
        {
            return SerializeObject(value, defaultValue);
        }

        public static string SerializeObject(object value, string defaultValue = null)
        {
            return Write(value, Formatting.None, settings, defaultValue);
        }

        /// <summary>
        /// Leaves out every member whose value is null.
        /// </summary>
        public static string SerializeObjectIgnoreNull(object value, Formatting formatting = Formatting.None, string defaultValue = null)
        {
            return Write(value, formatting, ignoreNullSettings, defaultValue);
        }

        /// <summary>
        /// defaultValue for null or empty text and for text that does not read as a T.
        /// </summary>
        public static T DeserializeObject<T>(string json, T defaultValue = default(T))
        {
            if (string.IsNullOrEmpty(json))
            {
                return defaultValue;
            }
            try
            {
                return JsonConvert.DeserializeObject<T>(json, settings);
            }
            catch (Exception e)
            {
                WelrinorLog.Error("Cannot read " + typeof(T).Name + " from JSON: " + e.Message + " : " + json);
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads the JSON text saved under key in ObscuredPrefs; defaultValue when the key holds nothing.
        /// </summary>
        public static T DeserializeObscuredPrefs<T>(string key, T defaultValue = default(T))
        {
            return DeserializeObject<T>(ObscuredPrefs.GetString(key, string.Empty), defaultValue);
        }

        private static string Write(object value, Formatting formatting, JsonSerializerSettings with, string defaultValue)
        {
            try
            {
                return JsonConvert.SerializeObject(value, formatting, with);
            }
            catch (Exception e)
            {
                WelrinorLog.Error("Cannot write JSON of " + (value == null ? "null" : value.GetType().Name) + ": " + e.Message);
                return defaultValue;
            }
        }
    }
}
