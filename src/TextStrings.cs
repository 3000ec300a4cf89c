/*
 * Holds the current game language and looks up localized strings for it from the Localization
 * table, keyed by row id and language code. On Awake it picks a code from the device language if
 * none is saved in PlayerPrefs, then Initialize applies the saved code, sets the Unicode and
 * right-to-left flags, picks a fallback font and fires LanguageChanged so text components refresh.
 * Static Get and GetFmt read the singleton's code, and string ids go through a name-to-enum map.
 */
using Google2u;
using Welrinor;
using System;
using System.Collections.Generic;
using UnityEngine;
using rowIds = Google2u.Localization.rowIds;

public class TextStrings : WelrinorSingleton<TextStrings> {
    /// <summary>
    /// Starts as an empty delegate so it can be invoked with no subscribers.
    /// </summary>
    public static Action LanguageChanged = () => {};
    public string LanguageCode = "EN";
    public string LanguageValue = "English";
    private static string[] UnicodeLanguages = new string[] { "JA", "KO", "ZH", "ZH-TW", "ZH-CN", "AR" };
    private static string[] RTLLanguages = new string[] { "AR" };
    private static Dictionary<string, rowIds> idMapping = new Dictionary<string, rowIds>();
    public Font unicodeFont;
    public TMPro.TMP_FontAsset unicodeFontPro;
    private const string PP_KEY = "LanguageCode";

    /// <summary>
    /// Maps every rowIds name to its value for the string-based overloads; built once per type.
    /// </summary>
    static TextStrings() {
        foreach (rowIds ids in Enum.GetValues(typeof(rowIds))) {
            idMapping.Add(ids.ToString(), ids);
        }
    }

    public bool IsEnglish() {
        return this.LanguageCode == "EN";
    }

    public bool IsUnicode { get; private set; }

    public static bool IsRTL { get; private set; }

    private void Awake() {
        base.Awake();
        if (this.IsMe()) {
            this.IsUnicode = false;
            IsRTL = false;
            // Only a run with no saved choice consults the system language; later runs reuse the
            // stored code.
            if (!PlayerPrefs.HasKey(PP_KEY)) {
                this.SetLanguage(Application.systemLanguage.ToString());
            }
            // If SetLanguage matched nothing, the key is still missing and the default EN is
            // passed.
            this.Initialize(PlayerPrefs.GetString(PP_KEY, this.LanguageCode));
        }
    }

    private bool SetLanguage(string systemLanguage) {
        LocalizationRow row = Localization.Instance.GetRow(rowIds.HEADER_UNITY_CODE);
        // The Unity-code row and the code row share columns: if column i of the first equals the
        // system language name, ignoring case, column i of the second gives the language code.
        for (int i = 0; i < row.Length; i++) {
            if (string.Equals(systemLanguage, row[i], StringComparison.OrdinalIgnoreCase) && this.IsSupported(Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringDataByIndex(i))) {
                this.LanguageCode = Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringDataByIndex(i);
                PlayerPrefs.SetString(PP_KEY, this.LanguageCode);
                return true;
            }
        }
        // Any Chinese variant not matched above falls back to the shared default Chinese code.
        if (systemLanguage.Contains("Chinese")) {
            this.LanguageCode = Communicator.DEFAULT_CHINESE_CODE;
            PlayerPrefs.SetString(PP_KEY, this.LanguageCode);
            return true;
        }
        return false;
    }

    private bool IsSupported(string lang) {
        // A language counts as supported when the code row has a non-empty entry under it.
        return !string.IsNullOrEmpty(Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringData(lang));
    }

    public static bool IsRTLLanguageCode(string langCode) {
        return Array.Exists(RTLLanguages, (x) => x == langCode);
    }

    public void Initialize(string lang) {
        string stringData = Localization.Instance.GetRow(rowIds.HEADER_CODE).GetStringData(lang);
        // Unknown codes leave all state unchanged and fire no event, but the log below still runs.
        if (!string.IsNullOrEmpty(stringData)) {
            this.LanguageCode = lang;
            this.LanguageValue = GetLanguageDisplayValue(this.LanguageCode);
            this.IsUnicode = Array.Exists(UnicodeLanguages, (x) => x == this.LanguageCode);
            IsRTL = IsRTLLanguageCode(LanguageCode);
            if (this.IsUnicode) {
                this.ValidateUnicodeFont();
            }
            PlayerPrefs.SetString(PP_KEY, this.LanguageCode);
            LanguageChanged();
        }
        WelrinorLog.Warn(string.Format("System = {0}, User Requested = {1}, Game Language = {2}, IsUnicode={3}", Application.systemLanguage, lang, this.LanguageCode, this.IsUnicode));
    }

    public static string GetLanguageDisplayValue(string langCode) {
        return Localization.Instance.GetRow(rowIds.ID_LANGUAGE_DISPLAY_VALUE).GetStringData(langCode);
    }

    public static rowIds GetEnumIdFromString(string id) {
        // Unknown names log and return HEADER_CODE, which Get treats as invalid and logs again.
        if (!idMapping.ContainsKey(id)) {
            Debug.LogError("TextString Id is invalid: " + id);
            return rowIds.HEADER_CODE;
        }
        return idMapping[id];
    }

    private void ValidateUnicodeFont() {
        if (this.unicodeFont == null) {
            // Searches every loaded font for one named Tahoma, otherwise takes the first font
            // found; it stays null if none are loaded.
            Font[] fontArray = Resources.FindObjectsOfTypeAll<Font>();
            foreach (Font font in fontArray) {
                if (font.name == "Tahoma") {
                    Debug.LogError("Tahoma font is used");
                    this.unicodeFont = font;
                    break;
                }
            }
            if ((this.unicodeFont == null) && (fontArray.Length > 0)) {
                this.unicodeFont = fontArray[0];
            }
        }
    }

    public static string Get(rowIds id) {
        if (id == rowIds.HEADER_CODE) {
            Debug.LogError("TextString Id is invalid: " + id);
        }
        // Returns an empty string when either singleton is missing.
        if (TextStrings.HasInstance && (Localization.Instance != null)) {
            return Localization.Instance.GetRow(id).GetStringData(TextStrings.Instance.LanguageCode);
        }
        return string.Empty;
    }

    public static string GetFmt(rowIds id, string val1, string val2) {
        return string.Format(Get(id), val1, val2);
    }

    public static string GetFmt(rowIds id, string val) {
        return string.Format(Get(id), val);
    }

    public static string GetFmt(rowIds id, int val) {
        return GetFmt(id, val.ToString());
    }

    public static string GetFmt(rowIds id, int val1, int val2) {
        return GetFmt(id, val1.ToString(), val2.ToString());
    }

    public static string Get(string id) {
        return Get(GetEnumIdFromString(id));
    }

    public static string GetFmt(string id, int val) {
        return GetFmt(GetEnumIdFromString(id), val);
    }

    public static string GetFmt(string id, string val) {
        return GetFmt(GetEnumIdFromString(id), val);
    }
}
