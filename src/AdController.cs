/*
 * Front end for ad calls. It records which ad types each SDK enum has initialised, refuses
 * duplicates, and forwards SDK setup, ad loading and show requests to the Android controller
 * singleton. For rewarded videos it keeps the caller's callbacks and gives the native layer its
 * own reward and no-ad handlers, which run the caller's callback and then log an Umeng analytics
 * event. The expected order is InitSDK, then InitAd for each ad type, then the Show methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdController
{
    /// <summary>
    /// Created together with the class, so every caller shares one instance and one adDatas record.
    /// </summary>
    public static AdController adControllerInsta = new AdController();
    private AdCallBack doUserReward;
    private AdCallBack doNoUserReward;
    private AdCallBack doNoRewardVideoAd;


    public void RequestIDFA(AdCallBack doIDFA)
    {
    }

    public void InitSDK(string appId)
    {

        AndroidAdController.GetAdController().InitSDK(appId);
    }

    /// <summary>
    /// Keys are SDK types and values are the ad types already initialised for them; a key first
    /// appears with its first ad type.
    /// </summary>
    Dictionary<enSDKType, List<enAdType>> adDatas = new Dictionary<enSDKType, List<enAdType>>();
    public void InitAd(enSDKType sdkType, enAdType adType, string appId, string adUnitId)
    {
        // Banners are limited to one across all SDKs: if any SDK's list already holds BannerAd,
        // the request returns before anything is recorded or sent.
        if (adType == enAdType.BannerAd)
        {
            foreach (var item in adDatas)
            {
                if (item.Value.Contains(enAdType.BannerAd))
                {
                    Debug.LogError("Banner被重复初始化，只能选择一种Banner");
                    return;
                }
            }
        }
        if (adDatas.ContainsKey(sdkType))
        {
            if (adDatas[sdkType].Contains(adType))
            {
                Debug.LogError("重复初始化，sdkType=" + sdkType + ",adType=" + adType);
                return;
            }
            adDatas[sdkType].Add(adType);
        }
        else
        {
            adDatas.Add(sdkType, new List<enAdType> { adType });
        }

        // Only adUnitId reaches the native side; sdkType and adType serve just the bookkeeping
        // above. Calling InitAd(GroMore, Rewarded, ...) twice logs an error the second time and
        // skips this call.
        AndroidAdController.GetAdController().InitAd(adUnitId);

    }

    public void ShowInterstitialAd()
    {

        AndroidAdController.GetAdController().ShowInteractionAd();

    }

    public void ShowFullScreenAd()
    {

        AndroidAdController.GetAdController().ShowFullScreenAd();


    }

    public void ShowRewardBasedVideoAd(AdCallBack doUserReward, AdCallBack doNoUserReward, AdCallBack doNoRewardVideoAd)
    {
        this.doUserReward = doUserReward;
        this.doNoUserReward = doNoUserReward;
        this.doNoRewardVideoAd = doNoRewardVideoAd;
        // The no-reward callback passes straight through, while reward and no-ad go through this
        // class's wrappers so each also logs an analytics event.
        AndroidAdController.GetAdController().ShowRewardVideoAd(DoUserReward, doNoUserReward, DoNoRewardVideoAd);
    }


    public void DoUserReward()
    {
        doUserReward?.Invoke();
    Umeng.Analytics.Event("WanChengGuanKan");
}
public void DoNoAdmobRewardVideoAd()
{

}

public void DoNoRewardVideoAd()
{
doNoRewardVideoAd?.Invoke();
        Umeng.Analytics.Event("WuGuangGao");
    }

public void StopBanner()
{
AndroidAdController.GetAdController().StopBanner();
}

}
