using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using ZaltaRex.String;

public class K_VersionCtrl : MonoBehaviour {
	public GameObject versionPanel;

    public void InspectVersion(Action callback) {
        StartCoroutine(IE_Download(callback));
    }

    private IEnumerator IE_Download(Action callback) {
        WWW www = new WWW(K_Data.VersionUrl.ChangeDownloadUrl());

        yield return www;

        // A failed download is not parsed: its version stays 0, so the callback runs.
        SVersion version = string.IsNullOrEmpty(www.error) ? JsonUtility.FromJson<SVersion>(www.text) : new SVersion();
        bool isUpdate = false;
        // Platforms other than Android and iOS keep isUpdate false, so the callback runs.
        switch (Application.platform) {
            case RuntimePlatform.Android:
                // The update panel shows when the downloaded code is higher than the app's own.
                if (version.obj.AndroidVersionCode > K_Data.VersionCode) {
                    isUpdate = true;
                }
                break;

            case RuntimePlatform.IPhonePlayer:
                if (version.obj.IOSVersionCode > K_Data.VersionCode) {
                    isUpdate = true;
                }
                break;
        }

        // The callback runs only when no update is needed. When the panel is shown, the callback
        // is never called.
        if (isUpdate) {
			versionPanel.SetActive(true);
        } else {
            callback();
        }

        StopAllCoroutines();
    }

    public void OnPlatformUpdateBtn() {
        Application.OpenURL(K_Data.PlatformUrl);
    }
}
