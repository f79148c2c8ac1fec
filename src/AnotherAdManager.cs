/*
 * Shows ads along two paths: rewarded videos through the Hippo SDK, and interstitials through a
 * method called on the current Android activity. An interstitial must first pass a player gate (no
 * noAd flag, not VIP). Unless forced, it must then pass a cooldown lock and a level check, and
 * each attempt that gets through restarts the lock. A rewarded video shows the first placement
 * only if the SDK reports it loaded. Of the SDK callbacks, only the reward callback reaches the
 * game, by triggering OnRewardAdFinish; load, error and close just log. Both paths report a
 * request event to socialAndStats, under a separate name when the device is offline.
 */
using DG.Tweening;
using System.Collections.Generic;
using HippoAdSDK;
using HippoAdSDKEdit;
using UnityEngine;

public class AnotherAdManager
{

    public AD_REWARD_STATUS rewarded;

    private ClientApp clientApp;
    /// <summary>
    /// True while the interstitial cooldown runs; it is cleared by the delayed call that
    /// LockIntersitial schedules.
    /// </summary>
    private bool interstitial_lock;
    private Tween intersitial_lock_tween;
    private int interstitial_counter;
    private bool rewarded_loaded;
    private bool bannerShowed;
    private string ad_origin;

    // 激励视频
    private List<string> hippoRewardVideoIds = new List<string>()
    {
        "YOUR_HIPPO_REWARDED_VIDEO_ID"
    };


    public AnotherAdManager(ClientApp clientApp)
    {
        rewarded = AD_REWARD_STATUS.IDLE;
        ad_origin = string.Empty;
        this.clientApp = clientApp;
        InitHippoAdSDK();
        InitAndroidSDK();
    }

    private void InitHippoAdSDK()
    {
        Debug.Log("InitHippoAdSDK ...");

        HippoSDKAndroid.logMode();
        HippoSDKAndroid.init();

        HippoSDKBase.onAdload = AdLoaded;
        HippoSDKBase.onReward = AdRewarded;
        HippoSDKBase.onError = AdError;
        HippoSDKBase.onClosed = AdClosed;

        HippoSDKAndroid.registCallBack();
        // Every listed placement is loaded, though the show and availability checks only use the
        // first one.
        HippoSDKAndroid.initRewardedVideoAd(hippoRewardVideoIds.ToArray());
    }

    private void InitIosSDK()
    {

    }

    private void InitAndroidSDK()
    {

    }

    #region Interstitial

    public void ShowInterstitialAd(string origin, bool noProbabily = false)
    {
        // The origin is recorded even when the request is then rejected.
        ad_origin = origin;
        Debug.Log("Request show interstitial");
        if (!NeedShowInterstitialAd()) {
            return;
        }

        if (!(noProbabily || CanShowInterstitialAd())) {
            Debug.Log("Checking CD...Not Ready");
            return;
        }

        Debug.Log("Checking CD...Pass");
        // The lock starts before the network check and before the show call, so an offline attempt
        // also starts a cooldown of interstitialDelay seconds.
        LockIntersitial(TSingleton<Global>.Singleton.configManager.interstitialDelay);
        if (CheckNetworkConnection()) {
            TSingleton<Global>.Singleton.socialAndStats.OnCustomEvent("RequestIntersitialAd", null);
        }
        else {
            TSingleton<Global>.Singleton.socialAndStats.OnCustomEvent("RequestIntersitialAd_NoNetwork", null);
        }

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("ShowInterstitialAd");

    }

    public void LockIntersitial(float time = 25)
    {
        interstitial_lock = true;
        // Killing the old timer keeps an earlier lock from clearing the flag too soon. Relocking
        // for 25 s at second 10 would otherwise unlock at second 25 instead of second 35.
        if (intersitial_lock_tween != null)
        {
            intersitial_lock_tween.Kill();
        }
        intersitial_lock_tween = DOVirtual.DelayedCall(time, () =>
        {
            interstitial_lock = false;
        });
    }

    #endregion

    #region RewardAd
    public void ShowRewardedAd(string origin)
    {
        ad_origin = origin;
        rewarded = AD_REWARD_STATUS.IDLE;
        if (this.CheckNetworkConnection())
        {
            TSingleton<Global>.Singleton.socialAndStats.OnCustomEvent("RequestRewardedAd", null);
        }
        else
        {
            TSingleton<Global>.Singleton.socialAndStats.OnCustomEvent("RequestRewardedAd_NoNetwork", null);
        }

        rewarded_loaded = false;

        string hippoRewardVideoId = hippoRewardVideoIds[0];
        Debug.Log("HippoSDK check is loaded:" + hippoRewardVideoId);
        // If the placement isn't loaded, the request ends here with only the stats event sent.
        if (HippoSDKAndroid.IsLoadedAd(hippoRewardVideoId))
        {
            Debug.Log("HippoSDK try to show:" + hippoRewardVideoId);
            HippoSDKAndroid.showVideoAd(hippoRewardVideoId);
        }
    }

    public bool IsRewardedAdAvailable()
    {
        string hippoRewardVideoId = hippoRewardVideoIds[0];
        return HippoSDKAndroid.IsLoadedAd(hippoRewardVideoId);
    }
    #endregion

    private bool NeedShowInterstitialAd() {
        return TSingleton<Global>.Singleton.saveManager.playerData.noAd == 0 && (UIPanelSwitch.instan == null || !UIPanelSwitch.instan.isVip);
    }

    private bool CanShowInterstitialAd() {
        // The level must be above 2: a player at level 2 sees no interstitial, while level 3
        // passes if no lock is active.
        return !interstitial_lock && TSingleton<Global>.Singleton.saveManager.playerData.level.GetValue() > 2;
    }

    public void ShowBanner() {
        if (bannerShowed)
            return;
        if (!NeedShowBanner())
        {
            return;
        }
    }

    public void HideBanner() {
    }

    private bool NeedShowBanner()
    {
        return TSingleton<Global>.Singleton.saveManager.playerData.noAd == 0 && (UIPanelSwitch.instan == null || !UIPanelSwitch.instan.isVip);
    }

    public bool CheckNetworkConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Returns true only with a network connection and a loaded reward placement. The network is
    /// checked first, and each failure shows its own translated notice.
    /// </summary>
    public bool CheckAdAvailable()
    {
        if (!CheckNetworkConnection())
        {
            TSingleton<Global>.Singleton.ShowNotice(TSingleton<Global>.Singleton.langManager.GetTranslation("tip_1"));
            return false;
        }
        if (!IsRewardedAdAvailable())
        {
            TSingleton<Global>.Singleton.ShowNotice(TSingleton<Global>.Singleton.langManager.GetTranslation("tip_2"));
            return false;
        }
        return true;
    }

    #region HippoCallBack
    private void AdLoaded(string adType, string hippoPlacementId)
    {
        Debug.Log("hippo_sdk : adloaded|" + adType + "|" + hippoPlacementId);
    }

    private void AdRewarded(string hippoPlacementId)
    {
        Debug.Log("hippo_sdk : adRewarded|" + hippoPlacementId);
        EventManager.TriggerEvent(EVENT_TYPE.OnRewardAdFinish, VIDEO_AD_TYPE.DANCEBYTE);
    }

    private void AdError(string adType, string errorMessage)
    {
        Debug.Log("hippo_sdk : adRewarded|" + errorMessage);
    }

    private void AdClosed(string adType, string hippoPlacementId)
    {
        Debug.Log("hippo_sdk : adRewarded|" + hippoPlacementId);
    }
    #endregion
}
