/*
 * Opens a localized yes/no quit dialog when the escape handler calls this component, and quits the
 * application if the yes label comes back. The component registers with the escape singleton while
 * enabled and unregisters when disabled. A developer-page opener picks a store link from the
 * platform check and the downloaded config.
 */
using Google2u;
using Welrinor;
using static TweenMe;
using UnityEngine;
using rowIds = Google2u.Localization.rowIds;

public class QuitGame : MonoBehaviour, IEscape {
    private const string APPLE = "https://itunes.apple.com/developer/id0000000000";
    private const string WSA = "http://games.example/games.html";
    private const string DEFAULT = "http://games.example/games.html";
    private const string AMAZON = "http://games.example/games.html";

    /// <summary>
    /// Uses the configured developer URL when the config downloader exists and the value is
    /// non-empty, otherwise a fixed store search link.
    /// </summary>
    private string PLAY_STORE => !ConfigDownloader.HasInstance || string.IsNullOrEmpty(ConfigDownloader.Instance.config.setting.GoogleDevUrl)
        ? "market://search?q=pub:ExampleStudio"
        : ConfigDownloader.Instance.config.setting.GoogleDevUrl;

    private void OpenDevPage() {
        Application.OpenURL(WelrinorLibSetting.IsAmazon()
            ? AMAZON
            : PLAY_STORE
        );
    }

    private void OnEnable() {
        WelrinorEscape.Instance.Add(this);
    }

    private void OnDisable() {
        // Removal is only tried while the escape singleton still reports an instance.
        if (WelrinorEscape.HasInstance) {
            WelrinorEscape.Instance.Remove(this);
        }
    }

    void IEscape.Escaped() {
        ShowQuitDialog();
    }

    private void ShowQuitDialog() {
        WelrinorDialog.Instance.Show(TextStrings.Get(rowIds.ID_EXIT_DIALOG), Communicator.GAME_NAME.FixRTL(), new string[] { TextStrings.Get(rowIds.ID_YES), TextStrings.Get(rowIds.ID_NO) }, false, SpriteLoader.Instance.others.warningIcon, ShowEffect.FromBottom).Closed += (string buttonText) => {
            // The dialog reports the clicked label text, so the choice is found by comparing it
            // with the current localized yes and no strings.
            if (buttonText == TextStrings.Get(rowIds.ID_YES)) {
                WelrinorLog.Info("Quitting Application");
                Application.Quit();
            }
            else {
                if (buttonText == TextStrings.Get(rowIds.ID_NO)) // That means NO button is clicked;
                    WelrinorLog.Info("No button clicked, closing popup.");
                else
                    WelrinorLog.Info("Quit Game: Closed with button Text = " + buttonText);
            }
        };
    }
}
