/*
 * Singleton holding a device id string, empty by default, and an Initialize that does nothing.
 */
namespace Welrinor
{
    public class WelrinorPushManager : WelrinorSingleton<WelrinorPushManager>
    {
        public string DeviceId = string.Empty;

        public void Initialize()
        {
        }
    }
}
