using UnityEngine;

public class K_GPGController
{
    //顯示排行榜
    public static void ShowLeaderboard(string id)
    {
        Social.ShowLeaderboardUI();
    }

    //上傳分數到排行榜
    public static void Leaderboard(string id, long score)
    {
        Social.ReportScore(score, id, success =>
        {
            if (!success)
                Debug.LogError("排行榜上傳失敗 " + id);
        });
    }
}
