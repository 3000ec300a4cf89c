using Welrinor;
using rowIds = Google2u.Localization.rowIds;

/// <summary>
/// Asks the player to connect to Facebook, with one of the reasons to do so; the connect button
/// starts the login.
/// </summary>
public class FBConnectUI : WelrinorSingleton<FBConnectUI>
{
	public void Show() {
		string connectText = TextStrings.Get( rowIds.ID_CONNECT );
		string text = TextStrings.Get( WelrinorRandom.pickRandom( rowIds.ID_FBCONNECT_COIN, rowIds.ID_FBCONNECT_LIFE, rowIds.ID_FBCONNECT_BACKUP, rowIds.ID_FBCONNECT_FRIENDS, rowIds.ID_FBCONNECT_POST ) );
		WelrinorDialog.Instance.Show( text, TextStrings.Get( rowIds.ID_FACEBOOK_CONNECT ), new string[]{ connectText }, true, null, TweenMe.ShowEffect.FromBottom ).Closed +=
			delegate(string button) {
				if ( button == connectText ) {
					SPFacebook.Instance.Login();
				}
			};
	}
}
