/*
 * Static sound-effect player: Initial loads one clip per K_AudioType name from Resources. Each
 * Play spawns a throwaway object with its own AudioSource, and the latest sources are kept in a
 * ring so volume changes reach sounds still playing. Volume is previewed with RefreshClipVolume,
 * reverted with CancelClipVolume, or kept and saved with ConfirmVolume.
 */
using System;
using UnityEngine;

public class K_AudioManager
{
    private static AudioClip[] clip;

    /// <summary>
    /// Ring of the most recent ClipMax sources; slots are overwritten oldest first.
    /// </summary>
    private static AudioSource[] mCurrentAudio = new AudioSource[K_Data.ClipMax];

    private static bool mIsInitial;

    private static float mClipValue, mSaveClipValue;

    private static int mClipIndex;


    public static void Initial()
    {
        if (mIsInitial) return;

        mIsInitial = true;


        var array = Enum.GetNames(typeof(K_AudioType));

        clip = new AudioClip[array.Length];

        for (int i = 0; i < clip.Length; i++)
        {
            // Clips are loaded in enum name order and looked up by (int)value, so the enum values
            // must run 0, 1, 2 in declaration order.
            clip[i] = Resources.Load<AudioClip>(K_PubType.AudioPath + "/" + array[i]);
        }


        // Reads the saved volume, so K_ClientData must be loaded first.
        mSaveClipValue = K_ClientData.instance.clipValue;

        mClipValue = mSaveClipValue;
    }

    public static AudioSource Play(K_AudioType value)
    {
        return Play(clip[(int)value], Vector3.zero, 1f);
    }

    public static AudioSource Play(K_AudioType value, Vector3 point)
    {
        return Play(clip[(int)value], point, 1f);
    }

    public static AudioSource Play(AudioClip clip, Vector3 point, float pitch)
    {
        GameObject tmp = new GameObject("Audio: " + clip.name);

        tmp.transform.position = point;

        AudioSource aSource = tmp.AddComponent<AudioSource>();

        aSource.clip = clip;

        aSource.volume = mClipValue;

        aSource.pitch = pitch;

        aSource.Play();

        UnityEngine.Object.Destroy(tmp, clip.length);

        mCurrentAudio[mClipIndex] = aSource;


        mClipIndex++;

        // With ClipMax 8, the ninth Play wraps to slot 0 and replaces the first source.
        if (mClipIndex >= mCurrentAudio.Length)
        {
            mClipIndex = 0;
        }


        return aSource;
    }

    public static void RefreshClipVolume(float clipValue)
    {
        mClipValue = clipValue;

        for (int i = 0; i < mCurrentAudio.Length; i++)
        {
            // A source whose object has already been destroyed compares equal to null under
            // Unity's operator, so it is skipped.
            if (mCurrentAudio[i] != null)
            {
                mCurrentAudio[i].volume = mClipValue;
            }

        }
    }

    public static void CancelClipVolume()
    {
        mClipValue = mSaveClipValue;

        for (int i = 0; i < mCurrentAudio.Length; i++)
        {
            if (mCurrentAudio[i] != null)
            {
                mCurrentAudio[i].volume = mClipValue;
            }

        }
    }

    public static void ConfirmVolume()
    {
        mSaveClipValue = mClipValue;

        K_ClientData.instance.SetClipValue(mClipValue);
    }
}
