/*
 * Compile-time settings shared by the game: scene name, remote file locations, ad unit keys,
 * version values and timing limits.
 */
using System;
using UnityEngine;

public class K_Data
{
    public const string GameId = "Bounce100";
    public const string SceneName = "Battle";
    public const string VersionUrl = "https://drive.google.com/file/d/VERSION_FILE_ID/view?usp=sharing";
    public const string SponsorUrl = "https://drive.google.com/file/d/SPONSOR_FILE_ID/view?usp=sharing";
    public const string BannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";
    public const string InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public const string RewardBasedVideoAdAdUnitId = "";
    public const string Version = "1.1.6";
    public const int VersionCode = 18;
    public const string PropagandaUrl = "https://drive.google.com/file/d/PROPAGANDA_FILE_ID/view?usp=sharing";
    public const string PlatformUrl = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";
    /// <summary>
    /// Index file read by K_AssetBundleCtrl, passed through SetString.ChangeDownloadUrl before the
    /// request.
    /// </summary>
    public const string AssetBundleUrl = "https://drive.google.com/file/d/ASSET_BUNDLE_FILE_ID/view?usp=sharing";




    /// <summary>
    /// K_AdmobCtrl shows an interstitial on every second ShowInterstitial call.
    /// </summary>
    public const int InterstitialAdCountMax = 2;

    public const int Fps = 60;
    /// <summary>
    /// Size of K_AudioManager's ring of recent sources whose volume follows setting changes.
    /// </summary>
    public const int ClipMax = 8;
    public const int FramesPerSecond = 20;
}
