// Stand-in for the ad SDK's SDKManager: the ad unit settings.
public static class SDKManager
{
    public class Config
    {
        public string defaultAdsRewardID = "rewarded_test";
        public string unityAdsID = "unity_ads_test";
    }

    public static Config config = new Config();
}
