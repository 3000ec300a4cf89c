using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Welrinor;

/// <summary>
/// The game's extension methods. In the global namespace because some callers (EditorLevelShuffle,
/// LanguageUIContent) have no using Welrinor.
/// </summary>
public static class WelrinorExtensions
{
    /// <summary>
    /// The text as the screen must get it in the current language: reversed when it is right to left.
    /// </summary>
    public static string FixRTL(this string text)
    {
        return TextStrings.IsRTL ? Reverse(text) : text;
    }

    /// <summary>
    /// The text as the screen must get it in the given language: reversed when it is right to left.
    /// </summary>
    public static string FixRTL(this string text, string langCode)
    {
        return TextStrings.IsRTLLanguageCode(langCode) ? Reverse(text) : text;
    }

    /// <summary>
    /// Characters in reverse order; a character with its marks, or a surrogate pair, stays whole.
    /// </summary>
    private static string Reverse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        List<string> elements = new List<string>();
        TextElementEnumerator e = StringInfo.GetTextElementEnumerator(text);
        while (e.MoveNext())
        {
            elements.Add(e.GetTextElement());
        }
        elements.Reverse();
        return string.Concat(elements);
    }

    /// <summary>
    /// A countdown: "h:mm:ss" from one hour up (hours counted past 24), else "mm:ss"; below zero "00:00".
    /// </summary>
    public static string ToWelrinorString(this TimeSpan span)
    {
        if (span < TimeSpan.Zero)
        {
            span = TimeSpan.Zero;
        }
        int hours = (int)span.TotalHours;
        if (hours > 0)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}", hours, span.Minutes, span.Seconds);
        }
        return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", span.Minutes, span.Seconds);
    }

    /// <summary>
    /// Debug text, e.g. "[1, 2, 3]".
    /// </summary>
    public static string ToWelrinorString<T>(this IEnumerable<T> items)
    {
        return items == null ? "null" : "[" + string.Join(", ", items) + "]";
    }

    /// <summary>
    /// Debug text, e.g. "{1: 5, 2: 7}".
    /// </summary>
    public static string ToWelrinorString(this Dictionary<int, int> map)
    {
        if (map == null)
        {
            return "null";
        }
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<int, int> pair in map)
        {
            pairs.Add(pair.Key + ": " + pair.Value);
        }
        return "{" + string.Join(", ", pairs) + "}";
    }

    /// <summary>
    /// The number as text; with withSeparator the thousands are grouped with commas, e.g. 12,345.
    /// </summary>
    public static string getNumberString(this int number, bool withSeparator = false)
    {
        return WelrinorStringLib.getNumberString(number, withSeparator);
    }

    /// <summary>
    /// A level as analytics names it, zero padded so the names sort as text: 42 gives "Level-0042".
    /// </summary>
    public static string ToLevelString(this int level)
    {
        return "Level-" + level.ToString("D4", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A count of balls as analytics names it, zero padded so the names sort as text: 5 gives "Balls-05".
    /// </summary>
    public static string ToBallsString(this int balls)
    {
        return "Balls-" + balls.ToString("D2", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The shop's price text with its amount multiplied by factor, written the same way: "$0.99" times 2
    /// gives "$1.98", "1.299,00 €" times 2 gives "2.598,00 €". Text without an amount comes back as it is.
    /// </summary>
    public static string GetNewPrice(this string price, float factor)
    {
        if (string.IsNullOrEmpty(price))
        {
            return price;
        }
        Match amount = Regex.Match(price, @"\d+(?:[.,]\d+)*");
        if (!amount.Success)
        {
            return price;
        }
        string digits = amount.Value;
        int last = digits.LastIndexOfAny(new[] { '.', ',' });
        int decimals = last >= 0 && digits.Length - last - 1 <= 2 ? digits.Length - last - 1 : 0;
        char decimalMark = decimals > 0 ? digits[last] : '.';
        string whole = decimals > 0 ? digits.Substring(0, last) : digits;
        char groupMark = whole.IndexOf(',') >= 0 ? ',' : whole.IndexOf('.') >= 0 ? '.' : '\0';
        decimal value = decimal.Parse(whole.Replace(",", "").Replace(".", ""), CultureInfo.InvariantCulture);
        if (decimals > 0)
        {
            value += decimal.Parse("0." + digits.Substring(last + 1), CultureInfo.InvariantCulture);
        }
        value = Math.Round(value * (decimal)factor, decimals);

        NumberFormatInfo format = new NumberFormatInfo
        {
            NumberDecimalSeparator = decimalMark.ToString(),
            NumberGroupSeparator = groupMark == '\0' ? "" : groupMark.ToString()
        };
        string newAmount = value.ToString((groupMark == '\0' ? "0" : "#,0") + (decimals > 0 ? "." + new string('0', decimals) : ""), format);
        return price.Substring(0, amount.Index) + newAmount + price.Substring(amount.Index + amount.Length);
    }

    /// <summary>
    /// The enum member named by the text, ignoring case; the enum's default when none matches.
    /// </summary>
    public static T ToEnum<T>(this string text) where T : struct
    {
        T value;
        if (Enum.TryParse(text, true, out value))
        {
            return value;
        }
        WelrinorLog.Error("Not a " + typeof(T).Name + ": " + text);
        return default(T);
    }

    /// <summary>
    /// The text cut to at most maxLength characters.
    /// </summary>
    public static string TruncateMaxLength(this string text, int maxLength)
    {
        if (text == null || text.Length <= maxLength)
        {
            return text;
        }
        return text.Substring(0, maxLength);
    }

    /// <summary>
    /// Adds the item count times, e.g. to weight a later random pick.
    /// </summary>
    public static void AddN(this List<string> list, string item, int count)
    {
        for (int i = 0; i < count; i++)
        {
            list.Add(item);
        }
    }

    /// <summary>
    /// Puts the items in a random order in place (Fisher-Yates, with UnityEngine.Random).
    /// </summary>
    public static void Shuffle<T>(this IList<T> items)
    {
        if (items == null)
        {
            return;
        }
        for (int i = items.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T swap = items[i];
            items[i] = items[j];
            items[j] = swap;
        }
    }
}
