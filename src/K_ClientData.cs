/*
 * Persistent settings and player progress, stored as JSON under one PlayerPrefs key through the
 * static instance; each setter writes immediately.
 */
using System;
using UnityEngine;

[Serializable]
public class K_ClientData
{
    public static K_ClientData instance = new K_ClientData();

    public bool isBuyNoAdmob;
    public bool isTeach;
    public Language language;
    public K_PlayerData playerData = new K_PlayerData();
    public float clipValue = 1;


    public void Save()
    {
        // Always serializes the static instance, whichever object the method is called on.
        PlayerPrefs.SetString("ClientData", JsonUtility.ToJson(instance));
    }

    public void Load()
    {
        instance = JsonUtility.FromJson<K_ClientData>(PlayerPrefs.GetString("ClientData"));
        if (instance == null) instance = new K_ClientData();

        // Shares the loaded player data object with K_PlayerData.instance, so changes through
        // either go to the same object.
        K_PlayerData.instance = instance.playerData;
    }


    public void SavePlayerData()
    {
        // Copies the live K_PlayerData.instance back in before writing, since InitialPlayerData or
        // Load can replace it.
        playerData = K_PlayerData.instance;
        Save();
    }

    public void InitialPlayerData()
    {
        playerData = new K_PlayerData();
        K_PlayerData.instance = playerData;
        Save();
    }


    public void SetBuyNoAdmob()
    {
        isBuyNoAdmob = true;
        Save();
    }

    public void SetTeach(bool value)
    {
        // Once isTeach is true it never changes again.
        if (!isTeach)
        {
            isTeach = value;
            Save();
        }
    }

    public void SetLanguage(Language value)
    {
        language = value;
        Save();
    }

    public void SetClipValue(float clip)
    {
        clipValue = clip;
        Save();
    }
}
