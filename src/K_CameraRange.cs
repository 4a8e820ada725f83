/*
 * Fits the camera viewport to a 9:16 portrait area, adding bars top and bottom on taller screens
 * and at the sides on wider ones.
 */
using UnityEngine;


public class K_CameraRange : MonoBehaviour
{
    private void Start()
    {
        var targetAspect = 0.5625f;
        var screenAspect = (float)Screen.width / Screen.height;
        var scaleHeight = screenAspect / targetAspect;

        var rect = GetComponent<Camera>().rect;

        // Example: 1080x2340 gives scaleHeight about 0.82, so the viewport is 0.82 high starting
        // at y 0.09.
        if (scaleHeight < 1)
        {
            rect.width = 1;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1 - scaleHeight) / 2;
            GetComponent<Camera>().rect = rect;
        }
        else
        {
            // Example: 1440x1920 gives width 0.75 starting at x 0.125; an exact 9:16 screen lands
            // here at full width.
            var scaleWidth = 1 / scaleHeight;
            rect.width = scaleWidth;
            rect.height = 1;
            rect.x = (1 - scaleWidth) / 2;
            rect.y = 0;
            GetComponent<Camera>().rect = rect;
        }
    }
}
