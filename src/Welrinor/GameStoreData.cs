using System.Collections.Generic;

#if (UNITY_METRO && !UNITY_EDITOR) ||  UNITY_WINRT
using Newtonsoft.Json.Metro;
#endif

namespace Welrinor
{
    public class GameStoreData
    {
        public long Gems { get; set; }
        public long Life { get; set; }
        public long Spin { get; set; }
        public Dictionary<BoostType, int> Boosts { get; set; }

        public void Initialize()
        {
            this.Gems = ItemManager.Gems;
            this.Life = ItemManager.Lifes;
            this.Spin = ItemManager.Spins;
            if (BoostManager.HasInstance)
            {
                this.Boosts = BoostManager.Instance.boostPurchased;
            }
        }

        //---------------------------------------
        // This function is called when this game data file is
        // loaded directly to the game
        public static void LoadedFromCloud(GameStoreData cloud)
        {

        }

        public string ToJson( Newtonsoft.Json.Formatting format = Newtonsoft.Json.Formatting.None)
        {
            return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, format);
        }
    }
}
