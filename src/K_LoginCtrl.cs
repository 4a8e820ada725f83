using UnityEngine;

public class K_LoginCtrl : MonoBehaviour
{
    public GameObject enterGameBtn;                     //進入遊戲按鈕

    #region 登入
    public void Login()
    {
        Social.localUser.Authenticate(success =>
        {
            if (success)
                Debug.Log("登入成功 " + Social.localUser.userName);
            else
                Debug.LogError("登入失敗");
        });
    }

    //登入完成，顯示進入遊戲按鈕(K_Controller.OnEnterGameBtn)
    public void LoginFinish()
    {
        enterGameBtn.SetActive(true);
    }
    #endregion
}
