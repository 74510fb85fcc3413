// Stand-in for the ad SDK's SDK.Common.RAdListener: the rewarded-video callbacks.
namespace SDK.Common
{
    public interface RAdListener
    {
        void onRewardedVideoAdFailedToLoad(string param);
        void onRewarded();
        void onRewardedVideoAdLoaded();
        void onVideoCloseWithOutRewarded();
    }
}
