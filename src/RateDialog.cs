using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// Asks the player to rate the game; the rate button opens the store's rating page.
/// </summary>
public class RateDialog : WelrinorSingleton<RateDialog>
{
	public void Prompt() {
		string rateText = TextStrings.Get( rowIds.ID_RATE );
		WelrinorDialog.Instance.Show( Communicator.RateMeDialog(), TextStrings.Get( rowIds.ID_RATE_US_TITLE ), new string[]{ rateText, TextStrings.Get( rowIds.ID_LATER ) }, true, null, TweenMe.ShowEffect.FromBottom ).Closed +=
			delegate(string button) {
				if ( button == rateText ) {
					UniRate.Instance.OpenRatePage();
				}
			};
	}
}
