/*
 * Maps a value from 0 to 1 onto a gradient of evenly spaced colors by linear interpolation between
 * the two neighbouring colors.
 */
using UnityEngine;

public class K_Color
{
    private Color[] mColor;
    private int mLength;
    private float mColorLengthCoe;

    public K_Color(Color[] color)
    {
        mColor = color;

        mLength = mColor.Length - 1;

        mColorLengthCoe = 1f / mLength;
    }

    public Color GetColor(float value)
    {
        for (int i = 0; i < mColor.Length; i++)
        {
            // With 3 colors the segment size is 0.5; value 0.75 fails at i 0, matches at i 1 and
            // lerps colors 1 and 2 at t 0.5. Interpolated results have alpha 1, and values at or
            // above 1 return the last color.
            if (value < mColorLengthCoe * (i + 1) && i < mColor.Length - 1)
            {
                Vector3 aTmp = new Vector3(mColor[i].r, mColor[i].g, mColor[i].b);

                Vector3 bTmp = new Vector3(mColor[i + 1].r, mColor[i + 1].g, mColor[i + 1].b);

                Vector3 resultTmp = Vector3.Lerp(aTmp, bTmp, (value - (mColorLengthCoe * i)) * mLength);

                return new Color(resultTmp.x, resultTmp.y, resultTmp.z);
            }
        }


        return mColor[mColor.Length - 1];
    }
}
