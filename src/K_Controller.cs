/*
 * Persistent startup controller that runs the boot sequence as a state machine. SetStatus handles
 * each state and moves on by calling itself directly, so synchronous steps chain in one call,
 * while the version check, bundle download and scene loading continue from callbacks. The path is
 * Start, Sponsor, then Version with an optional update. After that comes either a direct battle
 * scene load, or a bundle download that waits at TouchEnterGame until OnEnterGameBtn enters the
 * game; End hides the startup panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class K_Controller : MonoBehaviour
{
    public static K_Controller instance;

    public bool isVersion;
    public bool isEnterGame;
    public bool isSponsor;

    public Animator loadingSceneAnim;
    public K_LoginCtrl loginCtrl;
    public K_VersionCtrl versionCtrl;
    public K_AssetBundleCtrl assetBundleCtrl;
    public K_PropagandaCtrl propagandaCtrl;
    public K_SponsorCtrl sponsorCtrl;
    public K_AdmobCtrl admobCtrl;

    private K_Status mStatus;
    private bool mIsInitial;


    private void Awake()
    {
        // A newer controller replaces the existing one, destroying the older object rather than
        // itself.
        if (instance != null) Destroy(instance.gameObject);

        DontDestroyOnLoad(this);

        instance = this;


        Application.targetFrameRate = K_Data.Fps;

        // Client data must load before the audio managers initialise, since K_AudioManager reads
        // the saved volume from it.
        K_ClientData.instance.Load();

        K_AudioManager.Initial();
        K_LoginAudioManager.Initial();
        K_ResourcesManager.Initial();
    }

    private void Start()
    {
        SetStatus(K_Status.Start);
    }

    private void SetStatus(K_Status status)
    {
        switch (status)
        {
            case K_Status.Start:
                // Initialisation runs once even if Start is re-entered.
                if (!mIsInitial)
                {
                    mIsInitial = true;

                    K_PlayerData.instance.InitialData();
                    admobCtrl.Initial();

                    loginCtrl.Login();
                }
                SetStatus(K_Status.Sponsor);
                break;
            case K_Status.Sponsor:

                if (isSponsor)
                {
                    // Showing the sponsor panel does not wait; the sequence continues at once.
                    sponsorCtrl.Show();
                }
                SetStatus(K_Status.Version);
                break;
            case K_Status.Version:
                if (isVersion)
                {
                    SetStatus(K_Status.VersionUpdate);
                }
                else
                {
                    SetStatus(K_Status.InspectEnterGame);
                }
                break;
            case K_Status.VersionUpdate:
                versionCtrl.InspectVersion(() =>
                {
                    SetStatus(K_Status.InspectEnterGame);
                });
                break;
            case K_Status.InspectEnterGame:
                if (isEnterGame)
                {
                    SetStatus(K_Status.EnterBattlePropaganda);
                }
                else
                {
                    SetStatus(K_Status.AssetBundle);
                }
                break;
            case K_Status.AssetBundle:

                SetStatus(K_Status.AssetBundleUpdate);
                break;
            case K_Status.AssetBundleUpdate:

                assetBundleCtrl.StartDownLoad(() =>
                {
                    propagandaCtrl.Show();

                    SetStatus(K_Status.TouchEnterGame);
                });
                break;
            case K_Status.TouchEnterGame:

                // The sequence pauses here; OnEnterGameBtn resumes it at EnterGame.
                loginCtrl.LoginFinish();
                break;
            case K_Status.EnterGame:
                EnterGame(() =>
                {
                    SetStatus(K_Status.End);
                });
                break;
            case K_Status.EnterBattlePropaganda:

                SceneManager.LoadScene(K_Data.SceneName);
                // LoadScene takes effect only after the current frame, so the propaganda panel is
                // shown alongside the scene switch.
                propagandaCtrl.Show();

                SetStatus(K_Status.End);
                break;
            case K_Status.End:
                loginCtrl.gameObject.SetActive(false);
                versionCtrl.gameObject.SetActive(false);
                assetBundleCtrl.gameObject.SetActive(false);
                // The propaganda panel stays visible only on the direct-entry path.
                propagandaCtrl.gameObject.SetActive(isEnterGame);
                sponsorCtrl.gameObject.SetActive(false);
                break;
        }
    }

    public void EnterGame(Action callback = null)
    {
        StartCoroutine(IE_EnterGame(callback));
    }

    private IEnumerator IE_EnterGame(Action callback)
    {
        loadingSceneAnim.gameObject.SetActive(true);
        loadingSceneAnim.Play("Open");

        // Gives the opening animation a second before loading starts; the closing one also gets a
        // second before the overlay is hidden.
        yield return new WaitForSeconds(1f);

        AsyncOperation async = SceneManager.LoadSceneAsync(K_Data.SceneName);

        while (async.isDone == false)
        {
            yield return null;
        }


        loadingSceneAnim.Play("Close");

        yield return new WaitForSeconds(1f);

        loadingSceneAnim.gameObject.SetActive(false);

        if (callback != null)
        {
            callback();
        }
    }

    private void OnApplicationQuit()
    {
        K_ClientData.instance.SavePlayerData();
    }


    public void OnEnterGameBtn()
    {
        SetStatus(K_Status.EnterGame);
    }
}
