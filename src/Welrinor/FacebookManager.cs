namespace Welrinor
{
    /// <summary>
    /// The player's Facebook sign-in.
    /// </summary>
    public class FacebookManager : WelrinorSingleton<FacebookManager>
    {
        public bool IsLoggedIn
        {
            get { return SPFacebook.Instance.IsLoggedIn; }
        }
    }
}
