// Stand-in for the ad SDK's native interstitial client: answers as a test ad does.
namespace SDK.Common
{
    public class IntertitialAdClient
    {
        IAdListener listener;

        public IntertitialAdClient(IAdListener listener) { this.listener = listener; }

        public void setAdListener() { }
        public void loadAds(string param = "") { listener.onLoaded(param); }
        public void showAds(string param = "")
        {
            System.Console.WriteLine("interstitial ad shown");
            listener.onDismissed(param);
        }
        public void loadAndShowAds(string param)
        {
            loadAds(param);
            showAds(param);
        }
        public void showTest(string str) { }
        public void addDeviceTest(string str) { }
    }
}
