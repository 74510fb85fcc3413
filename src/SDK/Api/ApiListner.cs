/*
 * Wraps the native ad clients in plain C# classes: each control gets its client from
 * SDKClientFactory and forwards load and show calls to it. The interstitial and rewarded controls
 * pass themselves to the factory, so the client reports back through the explicit IAdListener or
 * RAdListener methods. Those callbacks turn the raw strings into AdListenerEventAgr or EventArgs
 * and raise C# events, and they set isLoaded when a load succeeds.
 */
using System;
using UnityEngine;
using SDK.Common;

namespace SDK.Api
{
    /// <summary>
    /// Event payload; param carries the string the client passed back, and only onError fills error
    /// with a reported value.
    /// </summary>
    public class AdListenerEventAgr : EventArgs
    {
        public AdListenerEventAgr() { }

        public string adsType { get; set; }
        public string param { get; set; }
        public string error { get; set; }
    }

    public class BannerAdControl
    {
        private BannerAdClient client;
        /// <summary>
        /// Gets its client from the factory at construction; nothing here replaces the client
        /// afterwards.
        /// </summary>
        public BannerAdControl()
        {
            client = SDKClientFactory.GetIAdBannerClient();
        }
        public void showBanner(int position)
        {
            client.showBanner(position);
        }
        public void hideBanner()
        {
            client.hideBanner();
        }
    }

    public class InterstitialAdControl : SDK.Common.IAdListener
    {
        private IntertitialAdClient client;
        /// <summary>
        /// Set by onLoaded; nothing in these classes sets it back to false, and AdManager creates a
        /// new control for each load, which starts with the flag false.
        /// </summary>
        public bool isLoaded = false;

        public InterstitialAdControl()
        {
            // Passing this lets the client call the explicit IAdListener methods below.
            client = SDKClientFactory.GetIAdClient(this);
        }

        public void setAdListener()
        {
            client.setAdListener();
        }

        public void loadAds(string param)
        {
            client.loadAds(param);
        }
        /// <summary>
        /// Calls the client's parameterless load, unlike loadAds, which forwards a placement
        /// string.
        /// </summary>
        public void loadTimeAds()
        {
            client.loadAds();
        }
        public void showTimeAds()
        {
            client.showAds();
        }
        public void LoadAndShowTimeAds()
        {
            client.showAds();
        }
        public void loadAndShowAds(string param)
        {
            client.loadAndShowAds(param);
        }
        public void showAds(string param)
        {
            client.showAds(param);
        }
        public void showTest(string str)
        {
            client.showTest(str);
        }
        public void addDeviceTest(string str)
        {
            client.addDeviceTest(str);
        }

        /// <summary>
        /// Each event starts with an empty handler, so raising it does not throw when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler<AdListenerEventAgr> AdLoaded = delegate { };
        public event EventHandler<AdListenerEventAgr> AdError = delegate { };
        public event EventHandler<AdListenerEventAgr> AdDismissed = delegate { };

        void SDK.Common.IAdListener.onLoaded(string param1)
        {
            AdListenerEventAgr sendAgr = new AdListenerEventAgr { adsType = "", param = param1, error = "" };
            // The flag is set before AdLoaded is raised, so handlers already see the ad as loaded.
            isLoaded = true;
            AdLoaded(this, sendAgr);
        }

        void SDK.Common.IAdListener.onError(string param1, string error1)
        {
            AdListenerEventAgr sendAgr = new AdListenerEventAgr { adsType = "", param = param1, error = error1 };
            AdError(this, sendAgr);
        }

        void SDK.Common.IAdListener.onDismissed(string param1)
        {
            AdListenerEventAgr sendAgr = new AdListenerEventAgr { adsType = "", param = param1, error = "" };
            AdDismissed(this, sendAgr);
        }
    }

    public class RewaredAdControl : SDK.Common.RAdListener
    {
        private RewardedAdClient client;
        /// <summary>
        /// Set by onRewardedVideoAdLoaded and, as in the interstitial control, only ever set to
        /// true here.
        /// </summary>
        public bool isLoaded = false;

        public RewaredAdControl()
        {
            client = SDKClientFactory.GetRewardedAdClient(this);
        }

        public string getRewardedAdsInfo()
        {
            return client.getRewardedAdsInfo();
        }
        public void setRewardedVideoListener()
        {
            client.setRewardedVideoListener();
        }

        public void loadRewarded(string unitID)
        {
            client.loadRewarded(unitID);
        }

        public void loadAndShowRewarded(string unitID)
        {
            client.loadAndShowRewarded(unitID);
        }

        public void showRewarded()
        {
            client.showRewarded();
        }

        /// <summary>
        /// Only the failure event carries a payload; the other three send EventArgs.Empty.
        /// </summary>
        public event EventHandler<AdListenerEventAgr> AdRewardedVideoAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> AdRewardedFinish = delegate { };
        public event EventHandler<EventArgs> AdRewardedVideoAdLoaded = delegate { };
        public event EventHandler<EventArgs> AdRewardedVideoCloseWithoutRewarded = delegate { };

        void SDK.Common.RAdListener.onRewardedVideoAdFailedToLoad(string param1)
        {
            AdListenerEventAgr sendAgr = new AdListenerEventAgr { adsType = "", param = param1, error = "" };
            AdRewardedVideoAdFailedToLoad(this, sendAgr);
        }

        /// <summary>
        /// Raised when the client reports the reward as earned; AdManager grants the reward from
        /// this event.
        /// </summary>
        void SDK.Common.RAdListener.onRewarded()
        {
            AdRewardedFinish(this, EventArgs.Empty);
        }

        void SDK.Common.RAdListener.onRewardedVideoAdLoaded()
        {
            isLoaded = true;
            AdRewardedVideoAdLoaded(this, EventArgs.Empty);
        }

        /// <summary>
        /// A close without a reward raises its own event, so AdManager can reload without granting
        /// anything.
        /// </summary>
        void SDK.Common.RAdListener.onVideoCloseWithOutRewarded()
        {
            AdRewardedVideoCloseWithoutRewarded(this, EventArgs.Empty);
        }
    }
}
