using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZaltaRex.String;

public class K_PropagandaCtrl : MonoBehaviour
{
    private const string IconUrl = "https://drive.google.com/uc?export=download&id=";  //圖示下載網址

    private SPropaganda mData;                          //宣傳資料
    private bool mIsDownload;                           //是否下載

    #region 顯示
    public void Show()
    {
        gameObject.SetActive(true);

        if (!mIsDownload)
            StartCoroutine(IE_Download());
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region 下載
    private IEnumerator IE_Download()
    {
        WWW www = new WWW(K_Data.PropagandaUrl.ChangeDownloadUrl());

        yield return www;

        //下載失敗: 下次顯示時再下載
        if (!string.IsNullOrEmpty(www.error)) yield break;

        mData = JsonUtility.FromJson<SPropaganda>(www.text);
        www.Dispose();

        //隱藏時中斷的下載，從未建立的圖示繼續
        for (int i = transform.childCount; i < mData.obj.Length; i++)
        {
            WWW wwwIcon = new WWW(IconUrl + mData.obj[i].iconId);

            yield return wwwIcon;

            Texture2D texture = wwwIcon.texture;
            wwwIcon.Dispose();
            GameObject iconObj = new GameObject(mData.obj[i].gameId);
            iconObj.transform.SetParent(transform);
            iconObj.transform.DefaultTransform();
            Image image = iconObj.AddComponent<Image>();
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
        }

        mIsDownload = true;
    }
    #endregion

    #region 按鈕事件
    public void OnIconBtn(int index) //開啟宣傳遊戲網址
    {
        Application.OpenURL(mData.obj[index].url);
    }
    #endregion
}
