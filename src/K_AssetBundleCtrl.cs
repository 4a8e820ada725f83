/*
 * Downloads remote asset bundles once per run and shows per-bundle progress. It fetches a JSON
 * index, then the manifest bundle for version hashes, then each listed bundle through the cache,
 * storing them in a static dictionary by name. When finished, or when a download already ran, it
 * calls back, hides itself and stops its coroutines.
 */
using ZaltaRex.String;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class K_AssetBundleCtrl : MonoBehaviour
{
    public static Dictionary<string, AssetBundle> assetBundleDic = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Set at the start of a download, so any later call, including one during a running download,
    /// goes straight to the callback; it is cleared only when the index or manifest request fails.
    /// </summary>
    public static bool isDownloadEnd;
    public Image progressArticle;
    public Text progressText;

    private WWW mWWW;
    private string mUrl;



    public void StartDownLoad(Action callback)
    {
        StartCoroutine(IE_StartDownLoad(callback));
    }

    private IEnumerator IE_StartDownLoad(Action callback)
    {
        if (!isDownloadEnd)
        {
            isDownloadEnd = true;

            //url 取得
            mUrl = SetString.ChangeDownloadUrl(K_Data.AssetBundleUrl);
            mWWW = new WWW(mUrl);
            yield return mWWW;

            //下載失敗: 停止，下次可重新下載
            if (!string.IsNullOrEmpty(mWWW.error))
            {
                isDownloadEnd = false;
                yield break;
            }

            //string解析
            K_AssetBundleData assetBundleData = JsonUtility.FromJson<K_AssetBundleData>(mWWW.text);
            mWWW.Dispose();

            //AssetBundleManifest
            mUrl = SetString.ChangeDownloadUrl(assetBundleData.manifestUrl);
            mWWW = new WWW(mUrl);
            yield return mWWW;

            //下載失敗: 停止，下次可重新下載
            if (!string.IsNullOrEmpty(mWWW.error))
            {
                isDownloadEnd = false;
                yield break;
            }

            // Unload(false) frees the bundle but keeps already loaded assets, so the manifest
            // object stays usable.
            AssetBundleManifest abm = mWWW.assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            mWWW.assetBundle.Unload(false);
            mWWW.Dispose();

            for (int i = 0; i < assetBundleData.obj.Length; i++)
            {
                //Asset檔案
                Hash128 hash128 = abm.GetAssetBundleHash(assetBundleData.obj[i].name);
                string path = SetString.ChangeDownloadUrl(assetBundleData.obj[i].url);

                // Passing the manifest hash means a bundle whose hash is unchanged is read from
                // the local cache instead of downloaded again.
                WWW www = WWW.LoadFromCacheOrDownload(path, hash128);



                while (!www.isDone)
                {
                    // Progress stops updating at 0.9 and then jumps to 100 %; example: bundle 2 of
                    // 3 at progress 0.45 shows (2/3) followed by roughly 45 %.
                    if (www.progress >= 0.9) break;


                    progressArticle.fillAmount = www.progress;

                    progressText.text = string.Format("({0}/{1}) {2} %", i + 1, assetBundleData.obj.Length, www.progress * 100f);

                    yield return null;
                }

                progressArticle.fillAmount = 1;

                progressText.text = string.Format("({0}/{1}) {2} %", i + 1, assetBundleData.obj.Length, 100);

                yield return www;

                assetBundleDic.Add(assetBundleData.obj[i].name, www.assetBundle);
                www.Dispose();
            }
        }

        callback();

        gameObject.SetActive(false);

        StopAllCoroutines();
    }

    public T GetAsset<T>(string name) where T : class
    {
        if (assetBundleDic.ContainsKey(name) == false)
        {
            Debug.LogError("未找到此AssetBundle請檢查");
            return null;
        }
        // The asset inside the bundle must share the bundle's name; a missing bundle logs and
        // returns null, and a type mismatch also gives null through as.
        return assetBundleDic[name].LoadAsset(name) as T;
    }
}
