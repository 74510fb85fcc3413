// Stand-in for the ad SDK's native rewarded-video client: answers as a test ad does.
namespace SDK.Common
{
    public class RewardedAdClient
    {
        RAdListener listener;
        string unit = "";

        public RewardedAdClient(RAdListener listener) { this.listener = listener; }

        public string getRewardedAdsInfo() { return unit; }
        public void setRewardedVideoListener() { }
        public void loadRewarded(string unitID)
        {
            unit = unitID;
            listener.onRewardedVideoAdLoaded();
        }
        public void loadAndShowRewarded(string unitID)
        {
            loadRewarded(unitID);
            showRewarded();
        }
        public void showRewarded()
        {
            System.Console.WriteLine("rewarded video ad shown");
            listener.onRewarded();
        }
    }
}
