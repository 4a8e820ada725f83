using System;
using UnityEngine;

public class K_LoginAudioManager
{
    private static AudioClip[] clip;

    public static void Initial()
    {
        var array = Enum.GetNames(typeof(eLoginAudio));

        clip = new AudioClip[array.Length];

        for (int i = 0; i < clip.Length; i++)
        {
            clip[i] = Resources.Load<AudioClip>(K_PubType.AudioPath + "/" + array[i]);
        }
    }

    public static AudioSource Play(eLoginAudio value)
    {
        return K_AudioManager.Play(clip[(int)value], Vector3.zero, 1f);
    }
}
