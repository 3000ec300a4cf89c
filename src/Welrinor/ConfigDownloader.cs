#if UNITY_M8
#else
  using System.Collections.Generic;
  using System;
#endif
  using System.Linq;
  using Welrinor.Mogas.API;

namespace Welrinor {
        public class ConfigDownloader : WelrinorSingleton<ConfigDownloader> {

      #region private

                Config defaultConfig;
      #endregion
      #region public
          public const String ConfigColName = "Config";
          public Config config {
              get {
                  if(MogasAPIUserDeviceManager.HasInstance && MogasAPIUserDeviceManager.Instance.lastFetchConfig != null){
                      return MogasAPIUserDeviceManager.Instance.lastFetchConfig;
                  }
                  if (defaultConfig == null) {
                      defaultConfig = new Config();
                      defaultConfig.InitializeDefaultConfig();
                  }
                  return defaultConfig;
              }
          }


          public static Action ConfigUpdated = delegate { };

          public void ConfigDownloaded(Config newConfig) {

              if (newConfig!=null) {
                  ConfigUpdated();
              }
          }

      #endregion

      #region classes

          [Serializable]
          public class Config {
              public DateTime DateCreated { get; set; }
              public Setting setting { get; set; }
              public String PromoAppDir { get; set; }
              public List<PromoApp> toPromote { get; set; }
              public List<AdminGift> toAward { get; set; }
              public List<String> whiteList { get; set; }
              public List<MogasGoals> mogasGoals { get; set; }
              // Helps with getting gameID from FB appID
              public Dictionary<String, String> fbToGameMap { get; set; }  /// fb appid - game id pair

              public Config() {
                  DateCreated = DateTime.Now;
                  setting = new Setting();
                  PromoAppDir = "https://data.example/gummypop/crosspromo/";
                  toPromote = new List<PromoApp>();
                  toAward = new List<AdminGift>();
                  whiteList = new List<string>();
                  mogasGoals = new List<MogasGoals>();
                  fbToGameMap = new Dictionary<string, string>();
              }

              public void InitializeDefaultConfig() {
                  DateCreated = UnbiasedTime.Instance.UtcNow();

                  fbToGameMap.Clear();
                  fbToGameMap.Add("FB_APP_ID_BABY_PET_RESCUE", "BabyPetRescue");
                  fbToGameMap.Add("FB_APP_ID_BABY_WITCH", "BabyWitch");
                  fbToGameMap.Add("FB_APP_ID_VEGGIE_PARTY", "VeggieParty");
                  fbToGameMap.Add("FB_APP_ID_BUBBLE_BLOSSOM", "BubbleBlossom");
                  fbToGameMap.Add("FB_APP_ID_BABY_BUBBLE_BIRD", "BabyBubbleBird");
                  fbToGameMap.Add("FB_APP_ID_BUBBLE_SHOOTER_WITCH", "BubbleShooterWitch");
                  fbToGameMap.Add("FB_APP_ID_BUBBLE_BIRDS_POP", "BubbleBirdsPop");
                  fbToGameMap.Add("FB_APP_ID_GUMMY_POP", "GummyPop");
                  fbToGameMap.Add("FB_APP_ID_BUBBLE_FARMER", "BubbleFarmer");
                  fbToGameMap.Add("FB_APP_ID_BUBBLE_FROZEN_MANIA", "BubbleFrozenMania");
                  fbToGameMap.Add("FB_APP_ID_SPACE_CATS_POP", "SpaceCatsPop");
              }

              public override string ToString() {
                  return WelrinorJsonConvert.SerializeObjectIgnoreNull(this, Newtonsoft.Json.Formatting.Indented, string.Empty);
              }

              [Serializable]
              public class Setting {
                  public int MinGap { get; set; }
                  public int MinGapAdLocation => MinGap / 5;
                  public float Adjust { get; set; }
                  public DateTime NewLevelsTime { get; set; }
                  public String GoogleDevUrl { get; set; }
                  public Boolean EnableAdShowIosToggle { get; set; }
                  public int AdLevelQuest { get; set; }
                  public int AdLevelSpinWheel { get; set; }
                  public int AdLevelLocalGift { get; set; }
                  public int AdLevelMap { get; set; }
                  public int AdLevelMenu { get; set; }
                  public int AdLevelUnderground { get; set; }

                  public Setting() {
                      MinGap = 90;
                      Adjust = 1;
                      NewLevelsTime = DateTime.MinValue;
                      GoogleDevUrl = "market://search?q=pub:ExampleStudio";
                      AdLevelQuest = 50;
                      AdLevelSpinWheel = 50;
                      AdLevelLocalGift = 50;
                      AdLevelMap = 100;
                      AdLevelMenu = 200;
                      AdLevelUnderground = 20;
                      EnableAdShowIosToggle = true;
                  }

                  public override string ToString() {
                      return String.Format("[Setting: MinGap={0}, MinGapAdLocation={1}, Adjust={2}, NewLevelsTime={3}, GoogleDevUrl={4}, EnableAdShowIosToggle={5}, AdLevelQuest={6}, AdLevelSpinWheel={7}, AdLevelLocalGift={8}, AdLevelMap={9}, AdLevelMenu={10}, AdLevelUnderground={11}]", 
                                          MinGap, MinGapAdLocation, Adjust, NewLevelsTime, GoogleDevUrl, EnableAdShowIosToggle, AdLevelQuest, AdLevelSpinWheel, AdLevelLocalGift, AdLevelMap, AdLevelMenu, AdLevelUnderground);
                  }
              }
          }


      #endregion
    }

}
