using UnityEngine;


public class K_CameraRange : MonoBehaviour
{
    private void Start()
    {
        var r = 0.5625f;
        var w = (float)Screen.width / (float)Screen.height;
        var t = w / r;

        var rect = GetComponent<Camera>().rect;

        if (t < 1)
        {
            rect.width = 1;
            rect.height = t;
            rect.x = 0;
            rect.y = (1 - t) / 2;
            GetComponent<Camera>().rect = rect;
        }
        else
        {
            var h = 1 / t;
            rect.width = h;
            rect.height = 1;
            rect.x = (1 - h) / 2;
            rect.y = 0;
            GetComponent<Camera>().rect = rect;
        }
    }
}
