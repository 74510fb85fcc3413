// Stand-in for the ad SDK's client factory: hands out the stand-in clients.
namespace SDK.Common
{
    public static class SDKClientFactory
    {
        public static BannerAdClient GetIAdBannerClient() { return new BannerAdClient(); }
        public static IntertitialAdClient GetIAdClient(IAdListener listener) { return new IntertitialAdClient(listener); }
        public static RewardedAdClient GetRewardedAdClient(RAdListener listener) { return new RewardedAdClient(listener); }
    }
}
