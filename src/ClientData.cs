using System;
using Com.Google.Android.Gms.Common.Api;
using UnityEngine;

//成就資料
public struct K_AchievementData
{
    public int value;
    public string id;
}

//資產資料
[Serializable]
public struct K_AssetBundleData
{
    public string manifestUrl;
    public K_AssetBundleObj[] obj;
}


//資產物件
[Serializable]
public struct K_AssetBundleObj
{
    public string name;
    public string url;
}
//音效類型
public enum K_AudioType
{
    Jump,   //跳躍
    FloorCorrect,   //地板-正確
    FloorError,   //地板-錯誤
    GameOver,   //遊戲結束
    Bullet,   //子彈
    Get100,   //獲得100
    Get100End,   //獲得100-結束
    Hp,   //血量
    GameStart,   //遊戲開始
}

//增加Buff類型
public enum K_BuffAddType
{
    Success,    //增加成功
    UpdateDuration,    //更新持續時間
    Failure,    //增加失敗
}

//Buff效果類型
public enum K_BuffEffectType
{
    DB_IceSlow,     //冰冷減速
    DB_Coma,        //昏迷
    DB_LessPhysicalDef,     //物理防禦減少
    DB_LessElementDef,      //魔法防禦減少
    B_AddPhysicalAtk,      //增加攻擊伺能力
    B_AddSpeed,     //增加速度伺能力
    DB_EC_8_FireArmor,     //火燃護甲
}
//拖曳選取類型
public enum K_DragSelectType
{
    None,
    Item,
    Bar,
}

//特效類型
public enum K_EffectType
{
    FinishStart,    //完成開始
    FinishRun,      //完成執行
    FinishEnd,      //完成結束
    FloorCorrect,   //地磚正確
    FloorError,   //地磚錯誤
    Hp,   //血量
    Bullet,   //子彈   
}

//遊戲狀態
public enum K_Status
{
    None,   //無
    Start,  //開始
    Sponsor,    //Sponsor畫面
    Version,    //版本
    VersionUpdate,  //版本更新
    InspectEnterGame,   //審視進入遊戲
    AssetBundle,    //下載資產包資料
    AssetBundleUpdate,  //資產包資料更新
    TouchEnterGame, //觸碰進入遊戲
    EnterGame,  //進入遊戲
    EnterBattlePropaganda,  //進入戰場宣傳
    End,    //結束
}

//時間類型
public enum K_TimerType
{
    TimeEnd,    //時間結束
    Repeat,     //重複
    Duration,   //持續
}

//物件類型
public enum ObjType
{
    Hp,     //血量
    Bullet,     //子彈
}


//宣傳資料
[Serializable]
public struct SPropaganda
{
    public PropagandaArray[] obj;

    //宣傳陣列
    [Serializable]
    public struct PropagandaArray
    {
        public string gameId;
        public string iconId;
        public string url;
    }
}



//版本資料
[Serializable]
public struct SVersion
{
    public SVersionData obj;
}

//版本
[Serializable]
public struct SVersionData
{
    public int AndroidVersionCode;
    public int IOSVersionCode;
}
//登入音效
public enum eLoginAudio
{
    StartGameBtn,   //開始遊戲按鈕
    OtherBtn,   //其他按鈕
}
