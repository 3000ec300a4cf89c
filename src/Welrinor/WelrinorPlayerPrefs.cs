/*
 * Keeps bools and dates in PlayerPrefs. WriteDate and ReadDate are internal so that
 * WelrinorObscuredPrefs can store dates in the same text format.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// Bools and dates in PlayerPrefs. A bool is kept as the int 1 or 0, a date as the text of
    /// DateTime.ToBinary, which keeps its kind (UTC or local).
    /// </summary>
    public static class WelrinorPlayerPrefs
    {
        public static bool GetBool(string key, bool defaultValue = false)
        {
            // Any nonzero stored int reads as true. A missing key returns the default, passed in
            // as 1 or 0.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static DateTime GetDate(string key, DateTime defaultValue = default(DateTime))
        {
            return ReadDate(PlayerPrefs.GetString(key, string.Empty), defaultValue);
        }

        public static void SetDate(string key, DateTime value)
        {
            PlayerPrefs.SetString(key, WriteDate(value));
        }

        internal static string WriteDate(DateTime value)
        {
            // The invariant culture keeps the minus sign the same in every locale, since ToBinary
            // of a local date can be negative.
            return value.ToBinary().ToString(CultureInfo.InvariantCulture);
        }

        internal static DateTime ReadDate(string text, DateTime defaultValue)
        {
            long binary;
            // Empty text from a missing key fails to parse and gives defaultValue.
            if (!long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out binary))
            {
                return defaultValue;
            }
            // FromBinary throws ArgumentException for a number outside the DateTime range, so such
            // text also falls back to defaultValue.
            try
            {
                return DateTime.FromBinary(binary);
            }
            catch (ArgumentException)
            {
                return defaultValue;
            }
        }
    }
}
