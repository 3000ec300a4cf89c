/*
 * Checks how the language is chosen and saved and how text components follow it. It also checks
 * fonts and right-to-left output, the language popup and the row-based texts picked by
 * `Communicator`. Setting `Host.SystemLanguage` before `TextStrings.Instance` is first used
 * decides the starting language, and `Initialize` with a code switches language at runtime. Text
 * components are created before a switch, so the assertions show that they refresh when the
 * language changes.
 */
using System.Linq;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Xunit;

namespace Game.Tests
{
    public class LocalizationTests : GameTest
    {
        /// <summary>
        /// Reads what a label actually shows from its `Text` component, after any localisation has
        /// been applied.
        /// </summary>
        static string Shown(Component c) { return c.GetComponent<Text>().text; }

        [Fact]
        public void FirstStartTakesTheSystemLanguageAndLaterStartsKeepTheSavedOne()
        {
            // On first start the system language sets the code, marks right-to-left for Arabic and
            // saves the code. After a restart the saved code wins over a new system language.
            Host.SystemLanguage = SystemLanguage.Arabic;
            Assert.Equal("AR", TextStrings.Instance.LanguageCode);
            Assert.True(TextStrings.IsRTL);
            Assert.Equal("AR", PlayerPrefs.GetString("LanguageCode"));

            Host.Restart();
            Host.SystemLanguage = SystemLanguage.Japanese;
            Assert.Equal("AR", TextStrings.Instance.LanguageCode);
        }

        [Fact]
        public void AnyChineseSystemLanguageFallsBackToSimplifiedChinese()
        {
            // Traditional Chinese maps to "ZH-CN", which is flagged as a Unicode language.
            Host.SystemLanguage = SystemLanguage.ChineseTraditional;
            Assert.Equal("ZH-CN", TextStrings.Instance.LanguageCode);
            Assert.True(TextStrings.Instance.IsUnicode);
            Assert.Equal("开始", TextStrings.Get(Localization.rowIds.ID_PLAY));
        }

        [Fact]
        public void AnUnknownLanguageLeavesTheCurrentOne()
        {
            Make<LingoText>();
            Host.Step();
            Assert.Equal("EN", TextStrings.Instance.LanguageCode);
            // "FR" is not a known code, so `Initialize` leaves both the code and the language name
            // as they were.
            TextStrings.Instance.Initialize("FR");
            Assert.Equal("EN", TextStrings.Instance.LanguageCode);
            Assert.Equal("English", TextStrings.Instance.LanguageValue);
        }

        [Fact]
        public void TextsShowTheirRowsInTheCurrentLanguage()
        {
            // The `prepend` text is placed in front of the row text. In Arabic the whole string is
            // mirrored, so "ab " shows as " ba" ahead of the translation.
            var play = Label<G2UText>(null, t => { t.rowId = "ID_PLAY"; t.prepend = "ab "; });
            // With `addNewLine` set, the two rows are joined with a newline.
            var both = Label<MultiTagG2UText>(null, t => { Set(t, "rowIds", new[] { "ID_YES", "ID_NO" }); Set(t, "addNewLine", true); });
            var language = Label<CurrentLanguage>();
            Host.Step();
            Assert.Equal("ab Play", Shown(play));
            Assert.Equal("Yes\nNo", Shown(both));
            Assert.Equal("English", Shown(language));

            TextStrings.Instance.Initialize("AR");
            Assert.Equal(" baالعب", Shown(play));
            Assert.Equal("نعم\nلا", Shown(both));
            Assert.Equal("العربية", Shown(language));
        }

        [Fact]
        public void UnicodeTextTakesTheUnicodeFontOnlyWhileAUnicodeLanguageIsOn()
        {
            // Uses the Unicode font only when both the current language is Unicode and
            // `SetUnicode` is the call used. `SetPlain` always returns to the label's own font.
            Font unicode = Resources.Load<Font>("Fonts/Unicode"), plain = Resources.Load<Font>("Fonts/Plain");
            TextStrings.Instance.unicodeFont = unicode;
            var text = Label<UnicodeManualText>(null, t => t.GetComponent<Text>().font = plain);
            text.SetUnicode("a");
            Assert.Same(plain, text.GetFont());
            TextStrings.Instance.Initialize("JA");
            text.SetUnicode("b");
            Assert.Same(unicode, text.GetFont());
            text.SetPlain("c");
            Assert.Same(plain, text.GetFont());
        }

        [Fact]
        public void AnUnknownRowNameLogsItsError()
        {
            var text = Label<MultiTagG2UText>(null, t => Set(t, "rowIds", new[] { "ID_NOPE" }));
            Assert.Contains("Invalid text Row Id :ID_NOPE on MultiTagG2UText", logs);
            // An unknown row name logs an error naming the id and the component, and resolves to
            // `HEADER_CODE`.
            Assert.Equal(Localization.rowIds.HEADER_CODE, text.getRowId("ID_NOPE"));
        }

        [Fact]
        public void LanguagePopupListsTheLanguagesAndATapSwitchesAndSavesOne()
        {
            SoundPool();
            // The popup content is loaded as a prefab. The factory gives it a tweener and a
            // language button template that the popup copies once per language.
            Host.Prefabs["LanguageUIContent"] = () =>
            {
                var content = new GameObject("content", typeof(RectTransform));
                content.AddComponent<PlaneTweener>();
                var ui = content.AddComponent<LanguageUIContent>();
                ui.parent = content.transform;
                ui.buttonPrefab = Make<LanguageButton>(b =>
                {
                    b.gameObject.AddComponent<Text>();
                    b.displayText = b.gameObject.AddComponent<WelrinorText>();
                }, content.transform);
                return content;
            };
            var play = Label<G2UText>(null, t => t.rowId = "ID_PLAY");
            var popup = Make<LanguagePopup>();
            Make<LanguageUIButton>().GetComponent<Button>().onClick.Invoke();
            // Only active buttons are kept, so the inactive template is left out.
            LanguageButton[] buttons = popup.GetComponentsInChildren<LanguageButton>().Where(l => l.gameObject.activeSelf).ToArray();
            // Labels are compared as displayed, so the Arabic name appears mirrored by the
            // right-to-left handling.
            Assert.Equal(new[] { "English", "ةيبرعلا", "日本語", "简体中文" }, buttons.Select(l => l.displayText.Get()));

            // Tapping the third button (Japanese) switches and saves the language and relabels
            // existing texts. The popup content then closes within half a second.
            buttons[2].GetComponent<Button>().onClick.Invoke();
            Assert.Equal("JA", TextStrings.Instance.LanguageCode);
            Assert.Equal("JA", PlayerPrefs.GetString("LanguageCode"));
            Assert.Equal("プレイ", Shown(play));
            Host.Run(0.5f);
            Assert.False(popup.GetComponentInChildren<LanguageUIContent>(true).gameObject.activeSelf);
        }

        [Fact]
        public void EnglishOnlyContentFollowsTheLanguage()
        {
            Make<TextStrings>();
            var english = Make<EnglishOnly>();
            var other = Make<NonEnglishOnly>();
            Assert.True(english.gameObject.activeSelf);
            Assert.False(other.gameObject.activeSelf);
            // After switching away from English, English-only content hides and non-English
            // content shows.
            TextStrings.Instance.Initialize("JA");
            Assert.False(english.gameObject.activeSelf);
            Assert.True(other.gameObject.activeSelf);
        }

        [Fact]
        public void CommunicatorPicksItsTextsFromTheirRowsInTheCurrentLanguage()
        {
            string share = Communicator.GetSharingText();
            // The sharing text is matched by shape only: a game name, a number in parentheses and
            // one final token.
            Assert.Matches(@"^Come and play .+ with me! \(\d+\) \S+$", share);
            string[] missYou = Communicator.GetMissYouNotificationText();
            // Ten reminder messages are expected, in any order. The Japanese set must equal the
            // English one, so these rows give the same strings in both languages.
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "Noti msg " + i).OrderBy(x => x), missYou.OrderBy(x => x));
            TextStrings.Instance.Initialize("JA");
            Assert.Equal(missYou.OrderBy(x => x), Communicator.GetMissYouNotificationText().OrderBy(x => x));
        }
    }
}
