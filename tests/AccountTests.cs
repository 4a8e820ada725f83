/*
 * Drives the account panel of the Boot scene through K_AccountCtrl, pressing its buttons in the
 * order a player would: open the save or load confirm with OnGameDataBtn, then answer yes or
 * cancel. Each test then checks the texts the panel shows, the copy CloudSavedGames holds under
 * K_Data.GameId, and the player data both in memory and in PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
    /// <summary>
    /// Loads Boot first, then returns the account controller that the loaded scene exposes through
    /// K_AccountCtrl.instance.
    /// </summary>
    private static K_AccountCtrl Account()
    {
        Load("Boot");
        return K_AccountCtrl.instance;
    }

    [Fact]
    public void A1_Panel_ShowsNoSaveYet_ThenTheSavedDate_AndHides()
    {
        K_AccountCtrl account = Account();
        account.SetPanelActive(true);
        Assert.True(Active("Panel"));
        Assert.Equal("尚未存檔", Text("SaveDateTimeText"));
        // The save-date text changes only after a completed save. OnGameDataBtn(true) opens the
        // confirm and the yes button performs the save, so the reopened panel shows the header
        // line plus saveDateTime.
        account.OnGameDataBtn(true);
        account.OnGameDataConfirmYesBtn();
        account.SetPanelActive(true);
        Assert.Equal("最後存檔時間\n" + K_PlayerData.instance.saveDateTime, Text("SaveDateTimeText"));
        account.SetPanelActive(false);
        Assert.False(Active("Panel"));
    }

    [Fact]
    public void A2_Save_AsksFirst_ThenStoresThePlayerDataInTheCloud_AndSaysSo()
    {
        K_AccountCtrl account = Account();
        K_PlayerData.instance.recordFinish = 5;
        account.OnGameDataBtn(true);
        Assert.Equal("確定要將遊戲資料存到雲端嗎？", Text("ContentText"));
        account.OnGameDataConfirmCancelBtn();
        Assert.False(Active("GameDataConfirm"));
        account.OnGameDataBtn(true);
        account.OnGameDataConfirmYesBtn();
        // The run text still holds its in-progress wording while GameDataRun is already inactive
        // and the done message is up, so the save completes within the yes call.
        Assert.Equal("存檔中...", account.gameDataRunContentText.text);
        Assert.False(Active("GameDataRun"));
        Assert.Equal("存檔完成", Text("ContentText"));
        K_PlayerData saved = JsonUtility.FromJson<K_PlayerData>(CloudSavedGames.Read(K_Data.GameId));
        Assert.Equal(5, saved.recordFinish);
        Assert.False(string.IsNullOrEmpty(saved.saveDateTime));
        account.OnMessageOKBtn();
        Assert.False(Active("MessagePanel"));
    }

    [Fact]
    public void A3_Load_BringsTheCloudCopyBack_IntoThePlayerDataAndPlayerPrefs()
    {
        // The cloud copy is written before Boot loads, as JSON holding the fields that the test
        // later reads back.
        CloudSavedGames.Write(K_Data.GameId, "{\"saveDateTime\":\"then\",\"recordFinish\":7,\"recordTime\":42}");
        K_AccountCtrl account = Account();
        account.OnGameDataBtn(false);
        Assert.Equal("確定要從雲端讀取遊戲資料嗎？\n目前的資料將被覆蓋", Text("ContentText"));
        account.OnGameDataConfirmYesBtn();
        Assert.Equal("讀檔完成", Text("ContentText"));
        Assert.Equal(7, K_PlayerData.instance.recordFinish);
        // A load also rewrites the ClientData entry in PlayerPrefs, not only the in-memory
        // instance.
        Assert.Equal(42, JsonUtility.FromJson<K_ClientData>(PlayerPrefs.GetString("ClientData")).playerData.recordTime);
    }

    [Fact]
    public void A3_Load_WithNothingInTheCloud_IsLogged_AndTheDataStays()
    {
        K_AccountCtrl account = Account();
        K_PlayerData.instance.recordFinish = 3;
        account.OnGameDataBtn(false);
        account.OnGameDataConfirmYesBtn();
        // With no cloud copy the failure shows only as this log line, and the record of 3 stays.
        Assert.True(Logged("Error: 雲端沒有存檔"));
        Assert.Equal(3, K_PlayerData.instance.recordFinish);
    }

    [Fact]
    public void A4_Language_TextsAndLabelsComeInThePlayersLanguage()
    {
        // The language is chosen before Boot loads, and one frame runs after the panel opens
        // before its labels are read.
        K_ClientData.instance.SetLanguage(Language.English);
        K_AccountCtrl account = Account();
        account.SetPanelActive(true);
        Host.Frame();
        Assert.Equal("Not saved yet", Text("SaveDateTimeText"));
        Assert.Equal("Save", Find("SaveBtn").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        account.OnGameDataBtn(false);
        Assert.Equal("Load your game data from the cloud?\nYour current data will be replaced.", Text("ContentText"));
        account.OnGameDataConfirmYesBtn();
        Assert.Equal("Loaded", Text("ContentText"));
    }
}
