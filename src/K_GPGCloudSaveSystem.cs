using UnityEngine;

public class K_GPGCloudSaveSystem
{
    public static K_GPGCloudSaveSystem Instance = new K_GPGCloudSaveSystem();

    private const string SaveName = K_Data.GameId;      //雲端存檔名稱

    //存檔到雲端
    public void SaveToCloud()
    {
        CloudSavedGames.Write(SaveName, JsonUtility.ToJson(K_PlayerData.instance));

        K_AccountCtrl.instance.GameDataOKFinished();
    }

    //從雲端讀檔
    public void LoadFromCloud()
    {
        string data = CloudSavedGames.Read(SaveName);

        if (string.IsNullOrEmpty(data))
        {
            Debug.LogError("雲端沒有存檔");
        }
        else
        {
            K_PlayerData.instance.SetPlayerData(JsonUtility.FromJson<K_PlayerData>(data));
            K_ClientData.instance.SavePlayerData();
        }

        K_AccountCtrl.instance.GameDataOKFinished();
    }
}
