/*
 * Keeps one persistent ad controller that loads and shows interstitial and rewarded ads through
 * the SDK.Api wrappers, and falls back to Unity Ads placements when the SDK ad is not loaded.
 * LoadAdmob starts both loads. Each load builds a fresh control, subscribes to its events and
 * requests after a delay through Invoke, and the event handlers start the next load after a close
 * or a reward. Callers use the static IsReady, IsReadySkip, ShowAdUnit and ShowRewardVideo. The
 * reward action waits in the static rewarded field until an ad reports completion.
 */
using System;
using System.Collections;
using SDK.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Reward callback for the pending rewarded ad; ShowRewardVideo sets it and GetRewarded runs
    /// and clears it, so an SDK completion grants it at most once.
    /// </summary>
    public static System.Action rewarded;
	
    public static AdManager instance = null;

    bool isInterLoaded = false;
    bool requesting = false;
    public static SDK.Api.RewaredAdControl rewardBasedVideo;
    public static SDK.Api.InterstitialAdControl interstitial;

    private static string adPosition;
    public static bool checkShowAds = false;

    /// <summary>
    /// Creates a persistent host object on first use, so later calls return the same component.
    /// </summary>
    public static AdManager GetInstance()
    {
        if (instance == null)
        {
            AdManager _instance = new GameObject("Admanager").AddComponent<AdManager>();
            DontDestroyOnLoad(_instance.gameObject);
            instance = _instance;
        }
        return instance;
    }
    void Awake()
    {
        // The first component to wake becomes the singleton; any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }


    int lastLevel;
    /// <summary>
    /// Unity scene-load callback: on a return from scene index 2 to index 1 with a saved
    /// HighestLevel of 7 or more, an interstitial is shown. lastLevel starts at 0, so the first
    /// load never matches.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if(lastLevel == 2 && level == 1)
        {
            if(PlayerPrefs.GetInt("HighestLevel") >= 7)
            {
                ShowAdUnit();
            }
        }
        lastLevel = level;
    }

    public void LoadAdmob()
    {
            LoadInterstitial(2f);
            LoadRewardedVideo(2f);
    }

    /// <summary>
    /// Counts interstitial load errors for the lifetime of this component; a successful load does
    /// not reset it.
    /// </summary>
    int adsFailCount = 0;
    void onInterAdClose(object sender, AdListenerEventAgr e)
    {
        LoadInterstitial(0.1f);
    }

    void onInterAdError(object sender, AdListenerEventAgr e)
    {
        adsFailCount++;
        // Errors 1, 2 and 3 schedule a retry; the fourth error stops further interstitial
        // requests.
        if (adsFailCount < 4)
        {
            LoadInterstitial(2f);
        }
    }
    void onInterAdLoaded(object sender, AdListenerEventAgr e)
    {
    }
    /// <summary>
    /// Builds a new control on every load, so isLoaded starts false again and the handlers attach
    /// to the fresh object; the request itself is deferred by time seconds.
    /// </summary>
    void LoadInterstitial(float time)
    {
        interstitial = new SDK.Api.InterstitialAdControl();
        interstitial.setAdListener();
        interstitial.AdLoaded += onInterAdLoaded;
        interstitial.AdError += onInterAdError;
        interstitial.AdDismissed += onInterAdClose;
        // Invoke finds the method by its name, so renaming RequestInter silently stops the delayed
        // request.
        Invoke("RequestInter", time);
    }
    void RequestInter()
    {
        interstitial.loadAds("start_app");
    }

    void LoadRewardedVideo(float time)
    {
        // requesting blocks a second load while one is in flight; only the loaded or
        // failed-to-load events clear it.
        if (requesting == false)
        {
            requesting = true;
            rewardBasedVideo = new SDK.Api.RewaredAdControl();
            rewardBasedVideo.setRewardedVideoListener();
            rewardBasedVideo.AdRewardedVideoAdLoaded += OnAdRewardLoaded;
            rewardBasedVideo.AdRewardedVideoAdFailedToLoad += OnAdRewaedLoadFail;
            rewardBasedVideo.AdRewardedFinish += OnAdRewardDone;
            rewardBasedVideo.AdRewardedVideoCloseWithoutRewarded += OnAdRewardClose;
            Invoke("RequestReward", time);
        }
    }

    void RequestReward()
    {
        rewardBasedVideo.loadRewarded(SDKManager.config.defaultAdsRewardID);
    }
    void OnAdRewardClose(object sender, EventArgs e)
    {
        LoadRewardedVideo(.1f);
    }
    /// <summary>
    /// Grants the reward first, then starts loading the next rewarded ad after a short delay.
    /// </summary>
    void OnAdRewardDone(object sender, EventArgs e)
    {
        GetRewarded();
        LoadRewardedVideo(.1f);
    }

    /// <summary>
    /// A failed load only clears the flag and schedules no retry, so the next attempt waits for
    /// another LoadRewardedVideo call.
    /// </summary>
    void OnAdRewaedLoadFail(object sender, AdListenerEventAgr e)
    {
        requesting = false;
    }
    void OnAdRewardLoaded(object sender, EventArgs e)
    {
        requesting = false;
    }

    /// <summary>
    /// Reports whether any rewarded source can play now: the SDK ad if it is loaded, otherwise the
    /// Unity Ads "rewardedVideo" placement.
    /// </summary>
    public static bool IsReady()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.isLoaded)
        {
            return true;
        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsReadySkip()
    {
        if (interstitial != null && interstitial.isLoaded)
        {
            return true;
        }
        else
        {
            if (Advertisement.IsReady("video"))
            {
                return true;
            }
        }
        return false;
    }
    void Start()
    {
        Advertisement.Initialize(SDKManager.config.unityAdsID);
    }

    public static void ShowAdUnit(string position = "")
    {
        // Uses the same order as IsReadySkip: the SDK interstitial first, then the Unity Ads
        // "video" placement.
        if (IsReadySkip()) 
         {
            if (interstitial != null && interstitial.isLoaded)
            {
                interstitial.showAds("start_app");
            }
            else
            {
                if (Advertisement.IsReady("video"))
                {

                    Advertisement.Show("video");
                }
            }
            // checkShowAds is only ever set to true, here and in ShowRewardVideo.
            checkShowAds = true;
        } else
        {
            Debug.Log("Skip ads not ready");
        }
    }

    void GetRewarded()
    {
        StartCoroutine(StartGetReward());
    }

    IEnumerator StartGetReward()
    {
        // The 0.2 second wait moves the reward out of the SDK callback and into a later frame.
        yield return new WaitForSeconds(0.2f);

        if (rewarded != null)
        {
            rewarded();
            // Clearing the action keeps a later completion from granting the same reward again.
            rewarded = null;
        }

    }

    /// <summary>
    /// Result callback for Unity Ads rewarded playback; only Finished runs the reward action.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                rewarded();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// When neither source is ready a log line is written, the action is not stored and the
    /// failed callback, if any, is invoked.
    /// </summary>
    public static void ShowRewardVideo(System.Action action, System.Action failed, string position = "")
    {
        adPosition = position;
        if (IsReady())
        {
            // The action is stored before showing, so whichever source completes can find it.
            rewarded = action;
            if (rewardBasedVideo != null && rewardBasedVideo.isLoaded)
            {
                rewardBasedVideo.showRewarded();
            }
            else
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    // instance must already exist here, because the callback is bound to its
                    // HandleShowResult.
                    ShowOptions options = new ShowOptions
                    {
                        resultCallback = instance.HandleShowResult
                    };

                    Advertisement.Show("rewardedVideo", options);
                }
            }
            checkShowAds = true;
        }
        else
        {
            Debug.Log("reward not ready");
            if (failed != null)
            {
                failed();
            }
        }
    }
}
