namespace Welrinor.Mogas.API
{
    /// <summary>
    /// The game server's record of this player's device: the install campaign it came from.
    /// </summary>
    public class MogasUserDevice
    {
        public string CBCampSource { get; set; }

        public string CBCampName { get; set; }

        public string CBFromAppName { get; set; }
    }
}
