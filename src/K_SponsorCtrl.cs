/*
 * Downloads a JSON sponsor list, then downloads each entry's icon and adds it as a UI Image child,
 * placed and scaled by that entry. Show starts a coroutine that fetches one URL at a time and
 * waits for each before moving on. Both the list URL and each icon URL pass through
 * ChangeDownloadUrl first. The serializable classes below give the JSON shape: an obj array of
 * icon URL, position and scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZaltaRex.String;

public class K_SponsorCtrl : MonoBehaviour {
    public void Show() {
        StartCoroutine(IE_Download());
    }

    private IEnumerator IE_Download() {
        WWW wwwSponsor = new WWW(K_Data.SponsorUrl.ChangeDownloadUrl());

        yield return wwwSponsor;

        K_SponsorData data = JsonUtility.FromJson<K_SponsorData>(wwwSponsor.text);
        wwwSponsor.Dispose();
        if (data != null) {
            if (data.obj.Length > 0) {
                for (int i = 0; i < data.obj.Length; i++) {
                    string url = data.obj[i].iconUrl.ChangeDownloadUrl();
                    WWW wwwIcon = new WWW(url);

                    yield return wwwIcon;

                    Texture2D texture = wwwIcon.texture;
                    CreateIcon(texture, data.obj[i].pos, data.obj[i].scale);
                    wwwIcon.Dispose();
                }
            }
        }

        StopAllCoroutines();
    }

    private void CreateIcon(Texture2D texture, Vector2 pos, float scale) {
        GameObject iconObj = new GameObject(texture.name);
        iconObj.transform.SetParent(transform);
        iconObj.transform.position = Vector3.zero;
        iconObj.transform.localScale = Vector3.one;

        Image image = iconObj.AddComponent<Image>();
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
        image.rectTransform.anchoredPosition = pos;
        // Scale multiplies the rect's current size, so a scale of 2 doubles both width and height.
        image.rectTransform.sizeDelta *= scale;
    }
}

[System.Serializable]
public class K_SponsorData {
    public K_SponsorArray[] obj;
}

[System.Serializable]
public class K_SponsorArray {
    public string iconUrl;
    public Vector2 pos;
    public float scale;
}
