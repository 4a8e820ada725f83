/*
 * Checks the Boot scene: sign-in, the asset-bundle download with its progress text, and entering
 * Battle behind a loading animation. It also covers the version, sponsor, propaganda, ad and
 * quit-save behaviour that the boot sets up. Tests call UseWww(WwwWith(id, content)) to give one
 * download id no file (null) or other content, then watch how the boot reacts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void L1_Boot_DownloadsTheBundlesWithProgress_ThenEntersBattleKeepingTheController()
    {
        Load("Boot");
        Assert.True(Social.localUser.authenticated);
        // Progress counts bundles and reaches (2/2) before the enter button shows. The bundles are
        // kept by name in K_AssetBundleCtrl.assetBundleDic.
        Assert.True(WaitFor(() => Text("ProgressText").StartsWith("(2/2)")));
        Assert.True(WaitFor(() => Active("EnterGameBtn")));
        Assert.Equal(new[] { "scenes", "sounds" }, K_AssetBundleCtrl.assetBundleDic.Keys.ToArray());
        Assert.Equal("Battle", ((TextAsset)K_AssetBundleCtrl.assetBundleDic["scenes"].LoadAsset("scenes")).text);
        Assert.True(Active("PropagandaCtrl"));
        K_Controller controller = K_Controller.instance;
        // Entering plays Open, then Close once Battle is in. The same K_Controller survives, while
        // the account controller is gone and the boot objects are inactive.
        controller.OnEnterGameBtn();
        Assert.Equal("Open", controller.loadingSceneAnim.state);
        Assert.True(WaitFor(() => controller.loadingSceneAnim.state == "Close"));
        Assert.True(Active("LoadingScene"));
        Assert.NotNull(GameController.instance);
        Assert.Null(Find("K_AccountCtrl"));
        Assert.True(WaitFor(() => !Active("LoadingScene")));
        Assert.Same(controller, K_Controller.instance);
        foreach (string name in new[] { "LoginCtrl", "VersionCtrl", "AssetBundleCtrl", "PropagandaCtrl", "SponsorCtrl" })
            Assert.False(Active(name));
    }

    [Fact]
    public void L1_AMissingDownloadFile_IsLogged_TheBootStopsThere_AndALaterDownloadTriesAgain()
    {
        // Without the manifest file the boot halts: no enter button and no propaganda even after
        // five seconds.
        UseWww(WwwWith("MANIFEST_FILE_ID", null));
        Load("Boot");
        Host.Wait(5);
        Assert.True(Logged("WWW: no file for https://drive.google.com/uc?export=download&id=MANIFEST_FILE_ID"));
        Assert.False(Active("EnterGameBtn"));
        Assert.False(Active("PropagandaCtrl"));
        UseWww(Path.Combine(AppContext.BaseDirectory, "www"));
        bool done = false;
        // StartDownLoad can run again later, and its callback fires once both bundles are in.
        Find("AssetBundleCtrl").GetComponent<K_AssetBundleCtrl>().StartDownLoad(() => done = true);
        Assert.True(WaitFor(() => done));
        Assert.Equal(2, K_AssetBundleCtrl.assetBundleDic.Count);
    }

    [Fact]
    public void L2_EnterGame_LoadsBattleAtOnce_PlayHidesThePropaganda_GameOverShowsIt()
    {
        // With the teach flag set no tutorial runs, so OnPlayBtn starts a run at once.
        K_ClientData.instance.SetTeach(true);
        Load("Boot", enterGame: true);
        Host.Frame();
        Assert.NotNull(GameController.instance);
        Assert.True(Active("PropagandaCtrl"));
        GameController.instance.OnPlayBtn();
        Assert.False(Active("PropagandaCtrl"));
        // The cube falls, so the run ends by itself. Game over shows the propaganda again, and its
        // two icons appear within a second.
        Assert.True(WaitFor(() => Active("PropagandaCtrl")));
        Assert.True(Logged("Sound: GameOver"));
        Assert.True(WaitFor(() => Find("PropagandaCtrl").transform.childCount == 2, 1));
    }

    [Fact]
    public void L3_Sponsor_PlacesTheListsIconsAtTheirPosAndScale_AnEmptyListPlacesNone()
    {
        // Child 1 is the listed icon at (300, 700), 150 by 150, with a 64-pixel-wide texture, and
        // child 0 is 50 by 50.
        Load("Boot", sponsor: true);
        Transform sponsor = Find("SponsorCtrl").transform;
        Assert.True(WaitFor(() => sponsor.childCount == 2));
        var icon = (RectTransform)sponsor.GetChild(1);
        Assert.Equal(new Vector2(300, 700), icon.anchoredPosition);
        Assert.Equal(new Vector2(150, 150), icon.sizeDelta);
        Assert.Equal(64, icon.GetComponent<Image>().sprite.texture.width);
        Assert.Equal(new Vector2(50, 50), ((RectTransform)sponsor.GetChild(0)).sizeDelta);

        Restart();
        // An empty obj array places no icons at all.
        UseWww(WwwWith("SPONSOR_FILE_ID", "{\"obj\":[]}"));
        Load("Boot", sponsor: true);
        Host.Wait(2);
        Assert.Equal(0, Find("SponsorCtrl").transform.childCount);
    }

    [Theory]
    [InlineData(18, false)]
    [InlineData(null, false)]
    [InlineData(19, true)]
    public void L4_Version_AHigherCodeShowsTheUpdatePanelAndStops_ElseTheBootGoesOn(int? code, bool update)
    {
        // Code 19 shows the update panel and stops the boot, while 18 or a missing file lets it go
        // on.
        UseWww(WwwWith("VERSION_FILE_ID", code == null ? null : "{\"obj\":{\"AndroidVersionCode\":" + code + ",\"IOSVersionCode\":1}}"));
        Load("Boot", version: true);
        Host.Wait(3);
        Assert.Equal(update, Active("VersionPanel"));
        Assert.Equal(!update, Active("EnterGameBtn"));
        if (update)
        {
            // The update button opens K_Data.PlatformUrl, which appears as an OpenURL log line.
            Find("VersionCtrl").GetComponent<K_VersionCtrl>().OnPlatformUpdateBtn();
            Assert.True(Logged("OpenURL: " + K_Data.PlatformUrl));
        }
    }

    [Fact]
    public void L5_Propaganda_OneIconPerEntry_AClickOpensItsUrl_AFailedListShowsNone()
    {
        Load("Boot");
        // Two entries give two icons, and OnIconBtn(1) opens the second entry's store page.
        Assert.True(WaitFor(() => Find("PropagandaCtrl")?.transform.childCount == 2));
        Assert.Equal(128, Find("GameB").GetComponent<Image>().sprite.texture.width);
        Find("PropagandaCtrl").GetComponent<K_PropagandaCtrl>().OnIconBtn(1);
        Assert.Equal("OpenURL: https://play.google.com/store/apps/details?id=GAME_B", Host.log.Last());

        Restart();
        // When the list cannot be downloaded the panel still shows, but with no icons.
        UseWww(WwwWith("PROPAGANDA_FILE_ID", null));
        Load("Boot");
        Assert.True(WaitFor(() => Active("PropagandaCtrl")));
        Host.Wait(1);
        Assert.Equal(0, Find("PropagandaCtrl").transform.childCount);
    }

    [Fact]
    public void L6_Ads_BannerHiddenInPlayShownAtGameOver_InterstitialAtEverySecond_NoneAfterBuying()
    {
        // Runs end by falling. Play hides the banner, logged twice, and game over shows it.
        K_ClientData.instance.SetTeach(true);
        Load("Boot", enterGame: true);
        Host.Frame();
        K_AdmobCtrl ads = K_Controller.instance.admobCtrl;
        GameController.instance.OnPlayBtn();
        Assert.Equal(2, Count("Ad: banner hidden"));
        Assert.True(WaitFor(() => Logged("Ad: banner shown")));
        Assert.False(Logged("Ad: interstitial shown"));
        // An interstitial comes at every second game over: the second and fourth runs show one,
        // the first and third none.
        GameController.instance.OnPlayBtn();
        Assert.True(WaitFor(() => Logged("Ad: interstitial shown")));
        GameController.instance.OnPlayBtn();
        Assert.True(WaitFor(() => Count("Sound: GameOver") == 3));
        Assert.Equal(1, Count("Ad: interstitial shown"));
        GameController.instance.OnPlayBtn();
        Assert.True(WaitFor(() => Count("Ad: interstitial shown") == 2));
        bool rewarded = false;
        // The reward callback runs within the call.
        ads.ShowRewardBasedVideoAd(() => rewarded = true);
        Assert.True(rewarded);
        // After BuyAdmob the banner is hidden and later runs log no banner or interstitial events.
        ads.BuyAdmob();
        Assert.Equal("Ad: banner hidden", Host.log.Last());
        int banners = Count("Ad: banner shown") + Count("Ad: banner hidden");
        GameController.instance.OnPlayBtn();
        Assert.True(WaitFor(() => Count("Sound: GameOver") == 5));
        Assert.Equal(banners, Count("Ad: banner shown") + Count("Ad: banner hidden"));
        Assert.Equal(2, Count("Ad: interstitial shown"));
    }

    [Fact]
    public void L7_Quit_SavesThePlayerData_AndTheNextStartHasIt()
    {
        Load("Boot");
        // Quitting saves the player data, and a second quit with nothing changed keeps it, so the
        // third start still has 4 finishes and the save date.
        K_PlayerData.instance.RecordSave(4, 30);
        K_PlayerData.instance.saveDateTime = "then";
        Host.Quit();
        Restart();
        Load("Boot");
        Host.Quit();
        Restart();
        Load("Boot");
        Assert.Equal(4, K_PlayerData.instance.recordFinish);
        Assert.Equal("then", K_PlayerData.instance.saveDateTime);
    }
}
