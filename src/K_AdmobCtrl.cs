/*
 * Drives Google Mobile Ads: Initial creates and loads a hidden bottom banner, an interstitial and
 * the shared rewarded video, and the Show methods use them later. A static no-ads flag, once set,
 * silences banner and interstitial calls, but rewarded video does not check it. Interstitials and
 * rewarded videos are reloaded in their close handlers so another one is ready next time.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class K_AdmobCtrl : MonoBehaviour
{
    /// <summary>
    /// Static, so a purchase recorded on one instance applies to every instance for the rest of the
    /// run.
    /// </summary>
    private static bool mIsBuyNoAdmob;
    private BannerView mBannerView;
    private InterstitialAd mInterstitial;
    private RewardBasedVideoAd mRewardBasedVideoAd;
    private AdRequest mRequest;
    private int mInterstitialAdCount;
    private Action mVideoAction;


    public bool IsBuyNoAdmob { get { return mIsBuyNoAdmob; } }



    /// <summary>
    /// Must run before any other method, since they all use the ad objects created here.
    /// </summary>
    public void Initial()
    {
        mBannerView = new BannerView(K_Data.BannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
        mRequest = new AdRequest.Builder().Build();
        mBannerView.LoadAd(mRequest);
        mBannerView.Hide();

        mInterstitial = new InterstitialAd(K_Data.InterstitialAdUnitId);
        mInterstitial.OnAdClosed += onInterstitialAdClosed;
        mRequest = new AdRequest.Builder().Build();
        mInterstitial.LoadAd(mRequest);

        mRewardBasedVideoAd = RewardBasedVideoAd.Instance;
        mRequest = new AdRequest.Builder().Build();
        mRewardBasedVideoAd.LoadAd(mRequest, K_Data.RewardBasedVideoAdAdUnitId);
    }


    public void BuyAdmob()
    {
        mIsBuyNoAdmob = true;
        mBannerView.Hide();
    }

    public void ShowBanner()
    {
        if (mIsBuyNoAdmob) return;


        mBannerView.Show();
    }

    public void HideBanner()
    {
        if (mIsBuyNoAdmob) return;


        mBannerView.Hide();
    }

    public void ShowInterstitial()
    {
        if (mIsBuyNoAdmob) return;


        mInterstitialAdCount++;


        // With InterstitialAdCountMax 2, the first call only counts and the second shows the ad
        // and resets; if the ad is not loaded yet the count keeps growing, so each later call
        // tries again.
        if (mInterstitialAdCount >= K_Data.InterstitialAdCountMax)
        {
            if (mInterstitial.IsLoaded())
            {
                mInterstitial.Show();
                mInterstitialAdCount = 0;
            }
        }
    }

    public void ShowRewardBasedVideoAd(Action videoAction)
    {
        if (mRewardBasedVideoAd.IsLoaded())
        {
            mVideoAction = videoAction;

            // The video ad object is a shared singleton, so handlers are removed before adding to
            // keep exactly one subscription however often this runs; if no video is loaded the
            // action is dropped.
            mRewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            mRewardBasedVideoAd.OnAdClosed -= onRewardedVideoAdClosed;
            mRewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
            mRewardBasedVideoAd.OnAdClosed += onRewardedVideoAdClosed;
            mRewardBasedVideoAd.Show();
        }
    }

    public void onRewardedVideoAdClosed(object sender, EventArgs ea)
    {
        AdRequest request = new AdRequest.Builder().Build();

        mRewardBasedVideoAd.LoadAd(request, K_Data.RewardBasedVideoAdAdUnitId);
    }

    //插頁廣告只能用一次，關閉後換新的
    public void onInterstitialAdClosed(object sender, EventArgs ea)
    {
        mInterstitial.Destroy();
        mInterstitial = new InterstitialAd(K_Data.InterstitialAdUnitId);
        mInterstitial.OnAdClosed += onInterstitialAdClosed;
        mInterstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Runs the action from the most recent ShowRewardBasedVideoAd call.
        mVideoAction();
    }
}
