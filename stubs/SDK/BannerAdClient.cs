// Stand-in for the ad SDK's native banner client: remembers whether and where it is shown.
namespace SDK.Common
{
    public class BannerAdClient
    {
        public bool shown;
        public int position;

        public void showBanner(int position)
        {
            shown = true;
            this.position = position;
        }
        public void hideBanner() { shown = false; }
    }
}
