/*
 * Runs a round of a scrolling bounce game: pooled floor tiles, Hp pickups and bullets spawn at
 * LowestPositionY, and UpdateObj moves them up each frame by speed times mSpeedScale, retiring
 * those above y 6. Floors come from a repeating timer and from IceCubeCtrl's tile hits via
 * CreateFloor, which also recolors the cube. GamePlay creates the Hp and bullet timers, whose
 * values grow with the finish count. A first-launch tutorial pauses and resumes through Stop and
 * Play. Stop, Play and GameOver use GamePlay's timers, and GameOver also uses the floor timer from
 * OnPlayBtn or OnTeachTryIt.
 */
using System;
using System.Collections.Generic;
using ZaltaRex.String;
using TMPro;
using UnityEngine;

/// <summary>
/// Only Start makes Update accumulate play time; End leaves the clock frozen.
/// </summary>
public enum GameStatus
{
    End,    //遊戲結束 
    Start,  //遊戲開始
}

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; IceCubeCtrl reaches this controller through it for hits, finishes and game
    /// over.
    /// </summary>
    public static GameController instance;

    #region 物件
    public IceCubeCtrl iceCubeCtrl;                         //冰塊物件
    public GameObject playPanel;                            //開始面板
    public GameObject newRecord;                            //新紀錄
    public GameObject teachingLeft;                         //教學-左
    public GameObject teachingRight;                        //教學-右
    public GameObject teachingBounce;                       //教學-反彈
    public GameObject teachingTryIt;                        //教學-嘗試
    public Animator scenesObjAnim;                          //場景物件動畫
    public Animator teachAnim;                              //教學動畫
    public Transform bgUp;                                  //背景特效物件
    public TextMeshProUGUI finishText;                      //完成次數文字
    public TextMeshProUGUI timeText;                        //時間文字
    public TextMeshProUGUI speedText;                       //速度文字
    public TextMeshProUGUI recordFinishText;                //紀錄完成次數文字
    public TextMeshProUGUI recordTimeText;                  //紀錄時間文字
    public AudioSource audioSource;                         //音效來源
    #endregion

    #region 私有類別
    /// <summary>
    /// Taken from K_Controller.instance in Start and may be null, in which case the ad and
    /// propaganda calls are skipped.
    /// </summary>
    private K_Controller mController;                       //總控制器
    private K_PlayerData mPlayerData;                       //玩家資料
    #endregion

    #region 私有資料
    /// <summary>
    /// Color indices filled in Initial and copied on each spawn, so that each floor draws a
    /// distinct color.
    /// </summary>
    private List<int> mObjColorList = new List<int>();                                      //物件顏色清單
    /// <summary>
    /// Every spawned object still scrolling; UpdateObj moves these, and RemoveObj or ClearObj drops
    /// them.
    /// </summary>
    private List<GameObject> mObjList = new List<GameObject>();                             //物件清單
    /// <summary>
    /// Reused each frame to hold objects past the top until the scroll loop has finished.
    /// </summary>
    private List<GameObject> mObjClearList = new List<GameObject>();                        //物件清除清單
    /// <summary>
    /// Floor names follow ObjColorType order, so casting a color to int selects its prefab in
    /// GetFloor.
    /// </summary>
    private K_PrefabRecycle mFloorPR = new K_PrefabRecycle("ScenesObj/Floor/Prefab",        //物件-地版
        new string[] { nameof(ObjColorType.Red) + "Floor", nameof(ObjColorType.Yellow) + "Floor", nameof(ObjColorType.Blue) + "Floor", nameof(ObjColorType.Green) + "Floor", nameof(ObjColorType.Purple) + "Floor" });
    /// <summary>
    /// Names follow ObjType order, so (int)ObjType.Hp and (int)ObjType.Bullet pick these prefabs.
    /// </summary>
    private K_PrefabRecycle mOtherPR = new K_PrefabRecycle("ScenesObj/Other/Prefab",       //物件-其他
        new string[] { nameof(ObjType.Hp), nameof(ObjType.Bullet) });
    /// <summary>
    /// Pooled objects are reused, so each transform keeps one controller that is only re-Set on
    /// later spawns; hpDic works the same way.
    /// </summary>
    private Dictionary<Transform, BulletCtrl> bulletDic = new Dictionary<Transform, BulletCtrl>(); //子彈字典
    private Dictionary<Transform, HpCtrl> hpDic = new Dictionary<Transform, HpCtrl>(); //血量字典
    /// <summary>
    /// Five floor slots 1.125 apart; CreateFloor draws them without repeats, so a spawn has at most
    /// five floors.
    /// </summary>
    private readonly float[] floorPosXList = new float[] { -2.25f, -1.125f, 0, 1.125f, 2.25f };     //磁磚-位置x清單
    /// <summary>
    /// Seven bullet slots 0.8 apart, drawn without repeats in each volley.
    /// </summary>
    private readonly float[] bulletPosXList = new float[] { -2.4f, -1.6f, -0.8f, 0, 0.8f, 1.6f, 2.4f };     //子彈-位置x清單
    private GameStatus mGameStatus;                             //遊戲狀態                  
    private float mSpeed;                                       //速度
    /// <summary>
    /// Pause multiplier: 1 while running and 0 after Stop; it scales both scrolling and the clock.
    /// </summary>
    private float mSpeedScale;                                  //速度比例
    private int mScore;                                         //分數
    /// <summary>
    /// Finishes in this run; it drives floor count, Hp bonus, bullet count and damage, and is saved
    /// at game over.
    /// </summary>
    private int mFinish;                                        //完成量
    private double mTime;                                       //時間

    private bool isTeaching;                                    //是否教學
    /// <summary>
    /// Counts CreateFloor calls during the tutorial to choose the scripted tile layout.
    /// </summary>
    private int teachIndex;                                     //教學索引
    /// <summary>
    /// These guards make each tutorial handler act only once per tutorial run.
    /// </summary>
    private bool isTeachLeft;                                   //是否教學左
    private bool isTeachRight;                                  //是否教學右
    private bool isTeachBounce;                                 //是否教學反彈

    /// <summary>
    /// Created in GamePlay; Stop and Play hide and show their objects, and GameOver ends them.
    /// </summary>
    private K_Timer hpTimer;                                    //血量計時器
    private K_Timer bulletTimer;                                //子彈計時器
    /// <summary>
    /// Repeating floor timer created by OnPlayBtn or OnTeachTryIt; CreateFloor resets it after each
    /// random spawn.
    /// </summary>
    private K_Timer createFloorTime;                            //創造地版計時器
    #endregion

    #region 設定資料
    private const float StartingSpeed = 2;                      //開始速度
    private const float AddSpeedValue = 0.2f;                   //增加速度數值
    /// <summary>
    /// Lower bound of floors per random spawn; CreateFloor raises the upper bound with finishes.
    /// </summary>
    private const int FloorCountMax = 2;                        //地版數量上限
    private const int ExtraHpValue = 3;                         //額外血量數值
    private const float CreateHpTimeStart = 5;                  //創造血量時間-開始
    private const float CreateHpTime = 10;                      //創造血量時間
    private const float CreateBulletTimeStart = 8;                 //創造子彈時間-開始
    private const float CreateBulletTime = 5;                      //創造子彈時間
    /// <summary>
    /// Spawn height below the view; objects scroll up from here.
    /// </summary>
    private const float LowestPositionY = -5.25f;               //最低位置Y
    private const int BulletAtkDouble = 3;                      //子彈傷害數-翻倍
    private const int BulletAmountMax = 3;                      //子彈數量上限
    private const float AutoCreateFloorTime = 5;                //自動創建-磁磚-時間間隔
    private const float FloorSizeMin = 0.1f;                     //磁磚-大小-最小
    private const float FloorSizeMax = 0.5f;                     //磁磚-大小-最大
    /// <summary>
    /// Upper clamp for the audio pitch computed in SetSpeed.
    /// </summary>
    private const float PitchMax = 1.7f;                            //音調數值上限
    #endregion

    #region 事件
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Client data is loaded before Initial so that its tutorial flag is current; the cube stays
    /// hidden until GamePlay sets it Idle.
    /// </summary>
    private void Start()
    {
        mController = K_Controller.instance;
        K_EffectController.Initial(1);
        K_AudioManager.Initial();
        K_ClientData.instance.Load();

        iceCubeCtrl.SetActive(false);
        newRecord.SetActive(false);

        mFloorPR.Create(1);
        mOtherPR.Create(1);

        Initial();
    }
    private void Update()
    {
        // Scrolling runs in every status, so after GameOver the leftover objects keep rising and
        // are retired; only AddTime depends on status.
        UpdateObj();

        switch (mGameStatus)
        {
            case GameStatus.Start:
                AddTime();
                break;
            case GameStatus.End:
                break;
        }
    }
    #endregion 

    #region 初始
    private void Initial()
    {
        // Player data must be set before UpdateRecordText reads its record values.
        mPlayerData = K_PlayerData.instance;

        mSpeedScale = 1;
        mFinish = 0;

        mObjColorList.Clear();
        // One color index per floor pool entry, each later cast to ObjColorType.
        for (int i = 0; i < mFloorPR.count; i++)
            mObjColorList.Add(i);

        SetTime(0);
        SetSpeed(StartingSpeed);

        UpdateFinishText();

        UpdateRecordText();

        // The flag is saved as taught before the tutorial starts, so later launches skip it.
        if (!K_ClientData.instance.isTeach) //紀錄是否教學
        {
            K_ClientData.instance.SetTeach(true);
            GamePlayTeaching();
        }
    }

    /// <summary>
    /// Freezes cube physics, scrolling, the clock and scene animation, and hides the spawn timers'
    /// objects; Play reverses exactly these.
    /// </summary>
    public void Stop()
    {
        iceCubeCtrl.body2D.simulated = false;

        mSpeedScale = 0;
        scenesObjAnim.speed = 0;

        hpTimer.gameObject.SetActive(false);
        bulletTimer.gameObject.SetActive(false);
    }

    public void Play()
    {
        iceCubeCtrl.body2D.simulated = true;

        mSpeedScale = 1;
        scenesObjAnim.speed = 1;

        hpTimer.gameObject.SetActive(true);
        bulletTimer.gameObject.SetActive(true);
    }

    public void OnTeachLeft()
    {
        if (isTeachLeft)
            return;

        isTeachLeft = true;
        Play();
        // Jumping is enabled only around the scripted JumpLeft, so taps during the pause can't
        // move the cube; one second later the game pauses on the right-tap hint.
        iceCubeCtrl.SetJump(true);
        iceCubeCtrl.JumpLeft();
        iceCubeCtrl.SetJump(false);

        K_Timer.CreateTimeEnd(1, () =>
        {
            Stop();
            teachingRight.SetActive(true);
            teachAnim.Play("RightTouch");
        });
    }
    public void OnTeachRight()
    {
        if (isTeachRight)
            return;

        isTeachRight = true;
        Play();
        iceCubeCtrl.SetJump(true);
        iceCubeCtrl.JumpRight();
        iceCubeCtrl.SetJump(false);

        // Waits two seconds before pausing on the bounce hint.
        K_Timer.CreateTimeEnd(2, () =>
        {
            Stop();
            teachingBounce.SetActive(true);
            teachAnim.Play("Bounce");
        });
    }

    public void OnTeachBounce()
    {
        if (isTeachBounce)
            return;

        isTeachBounce = true;
        // Resumes without enabling jumps, so the cube falls for 1.5 s; then the game pauses on the
        // try-it hint.
        Play();

        K_Timer.CreateTimeEnd(1.5f, () =>
        {
            Stop();
            teachingTryIt.SetActive(true);
            teachAnim.Play("TryIt");
        });
    }

    /// <summary>
    /// Ends the tutorial: jumping stays on, the hint overlay hides, and the floor timer starts
    /// calling CreateFloor(false), so timed random spawns leave the cube's color alone.
    /// </summary>
    public void OnTeachTryIt()
    {
        Play();
        iceCubeCtrl.SetJump(true);
        iceCubeCtrl.JumpLeft();
        teachAnim.gameObject.SetActive(false);

        createFloorTime = K_Timer.CreateRepeat(AutoCreateFloorTime, AutoCreateFloorTime, () => CreateFloor(false)); //重複創建物件
    }
    #endregion 

    #region 遊戲狀態
    /// <summary>
    /// Entering Start zeroes the clock; End only stops AddTime from advancing it.
    /// </summary>
    private void SetGameStatus(GameStatus status)
    {
        mGameStatus = status;
        switch (mGameStatus)
        {
            case GameStatus.Start:
                SetTime(0);
                break;
            case GameStatus.End:
                break;
        }
    }
    #endregion 

    #region 時間
    private void SetTime(float value)
    {
        mTime = value;
        UpdateTimeText();
    }

    private void AddTime()
    {
        // Scaled by mSpeedScale so that a tutorial pause doesn't count toward play time.
        mTime += (Time.deltaTime * mSpeedScale);
        UpdateTimeText();
    }
    private string GetTime(double time)
    {
        // TimeSpan components drop fractions: 3725.4 s formats as 01:02:05.
        TimeSpan t = TimeSpan.FromSeconds(time);
        return string.Format("{0}:{1}:{2}", t.Hours.ToString("00"), t.Minutes.ToString("00"), t.Seconds.ToString("00"));
    }

    private void UpdateTimeText()
    {
        timeText.text = GetTime(mTime);
    }
    #endregion 

    #region 物件
    private void UpdateObj()
    {
        // Distance for this frame; it is zero while paused, since mSpeedScale is 0.
        float scroll = Time.deltaTime * mSpeed * mSpeedScale;

        // 下降
        foreach (var obj in mObjList)
        {
            // A positive y moves the object upward in its own space toward the top edge.
            obj.transform.Translate(0, scroll, 0);

            if (obj.transform.position.y > 6)
                mObjClearList.Add(obj);
        }

        // Objects are retired after the loop, because removing from mObjList while foreach walks
        // it throws.
        if (mObjClearList.Count > 0)
        {
            foreach (var item in mObjClearList)
                RemoveObj(item);
            mObjClearList.Clear();
        }
    }
    #endregion

    #region 遊戲過程
    /// <summary>
    /// Resets a run: new Hp and bullet timers, old objects cleared, a first floor spawned with the
    /// cube recolored to it, speed and count reset, the cube placed Idle with 10 jumps, then the
    /// clock starts.
    /// </summary>
    private void GamePlay()
    {
        mFinish = 0;

        hpTimer = K_Timer.CreateRepeat(CreateHpTimeStart, CreateHpTime, () => CreateHp()); //重複創建物件
        bulletTimer = K_Timer.CreateRepeat(CreateBulletTimeStart, CreateBulletTime, () => CreateBullet()); //重複創建物件

        ClearObj();
        CreateFloor();

        SetSpeed(StartingSpeed);

        UpdateFinishText();

        iceCubeCtrl.SetJump(true);
        iceCubeCtrl.SetStatus(IceCubeStatus.Idle);

        playPanel.SetActive(false);

        if (mController != null)
        {
            mController.propagandaCtrl.Hide();
            mController.admobCtrl.HideBanner();
        }

        SetGameStatus(GameStatus.Start);
        K_AudioManager.Play(K_AudioType.GameStart);
    }

    /// <summary>
    /// Tutorial run: GamePlay's first CreateFloor reaches teach step 1, jumping is then turned off,
    /// and after one second the game pauses on the left-tap hint.
    /// </summary>
    private void GamePlayTeaching()
    {
        isTeaching = true;
        teachIndex = 0;
        isTeachLeft = false;
        isTeachRight = false;
        isTeachBounce = false;

        GamePlay();
        iceCubeCtrl.SetJump(false);

        K_Timer.CreateTimeEnd(1, () =>
        {
            Stop();
            teachingLeft.SetActive(true);
            teachAnim.Play("LeftTouch");
        });
    }

    //增加速度
    private void AddSpeed()
    {
        float value = mSpeed + AddSpeedValue;
        SetSpeed(value);
    }    

    public void SetSpeed(float speed)
    {
        mSpeed = speed;
        // Scene animation speed tracks scroll speed.
        scenesObjAnim.SetFloat("Speed", speed);
        speedText.text = mSpeed.ToString("0.0");

        //速度/2，音效比較正常
        float scale = mSpeed / 2;
        //數值過低音效會有問題
        if (scale < 1)
            scale = 1;
        //數值過高音效會有問題
        if (scale > PitchMax)
            scale = PitchMax;

        // Pitch is half the speed, clamped to 1 to 1.7: speed 2 gives 1, 2.6 gives 1.3, and 4 or
        // more gives 1.7.
        audioSource.pitch = scale;
    }

    private Vector3 GetPos()
    {
        // A random x across the play width at spawn height, used for Hp pickups.
        return new Vector3(UnityEngine.Random.Range(-2.3f, 2.3f), LowestPositionY, 0);
    }

    /// <summary>
    /// Spawns the next floors: during the tutorial a scripted pair per call, otherwise a random
    /// set. isChangeIceBody is read only in the random branch.
    /// </summary>
    public void CreateFloor(bool isChangeIceBody = true)
    {
        //教學
        if (isTeaching)
        {
            // Each call advances one scripted step; the first comes from GamePlay and later ones
            // from tile hits in IceCubeCtrl.
            teachIndex++;

            //顯示第一/二格
            if (teachIndex == 1)
            {
                ObjColorType type = ObjColorType.Red;
                iceCubeCtrl.SetColorType(type);
                // The first tile of each pair has the cube's color and the second a different one;
                // both are half size.
                GetFloor(type, new Vector2(floorPosXList[1], LowestPositionY), Vector3.one * 0.5f);
                GetFloor(ObjColorType.Blue, new Vector2(floorPosXList[3], LowestPositionY), Vector3.one * 0.5f);
            }
            //顯示第一/二格
            else if (teachIndex == 2)
            {
                ObjColorType type = ObjColorType.Green;
                iceCubeCtrl.SetColorType(type);
                GetFloor(type, new Vector2(floorPosXList[2], LowestPositionY), Vector3.one * 0.5f);
                GetFloor(ObjColorType.Red, new Vector2(floorPosXList[0], LowestPositionY), Vector3.one * 0.5f);
            }
            //顯示第一/二格
            else if (teachIndex == 3)
            {
                ObjColorType type = ObjColorType.Yellow;
                iceCubeCtrl.SetColorType(type);
                GetFloor(type, new Vector2(floorPosXList[4], LowestPositionY), Vector3.one * 0.5f);
                GetFloor(ObjColorType.Red, new Vector2(floorPosXList[1], LowestPositionY), Vector3.one * 0.5f);
            }
            //顯示第一/二格
            else if (teachIndex == 4)
            {
                ObjColorType type = ObjColorType.Yellow; 
                iceCubeCtrl.SetColorType(type);
                GetFloor(type, new Vector2(floorPosXList[3], LowestPositionY), Vector3.one * 0.5f);
                GetFloor(ObjColorType.Red, new Vector2(floorPosXList[1], LowestPositionY), Vector3.one * 0.5f);
                // After the fourth pair, later calls take the random branch.
                isTeaching = false;
            }
        }
        //一般 
        else
        {
            // Local copies let each draw remove its slot and color, so no two floors in one spawn
            // share either.
            List<float> floorPosXList = new List<float>(this.floorPosXList);

            List<int> objColorList = new List<int>(mObjColorList);

            // Unity's int Random.Range excludes max and returns min when the two match: mFinish 0
            // gives 2 floors, and mFinish 6 gives an upper bound of 4, so 2 or 3 floors.
            int floorCount = FloorCountMax + mFinish / 3;
            floorCount = UnityEngine.Random.Range(FloorCountMax, floorCount);

            // Capped at five, the number of slots and colors that the draws consume.
            if (floorCount > 5)
                floorCount = 5;
            
            for (int i = 0; i < floorCount; i++)
            {
                int indexPosX = UnityEngine.Random.Range(0, floorPosXList.Count);
                Vector2 pos = new Vector2(floorPosXList[indexPosX], LowestPositionY);
                floorPosXList.RemoveAt(indexPosX);

                int indexColor = UnityEngine.Random.Range(0, objColorList.Count);
                ObjColorType type = (ObjColorType)objColorList[indexColor];
                objColorList.RemoveAt(indexColor);

                // Set on every iteration, so the cube takes the last floor's color.
                if (isChangeIceBody)
                    iceCubeCtrl.SetColorType(type);

                // Width and height are drawn independently between 0.1 and 0.5.
                float scaleX = UnityEngine.Random.Range(FloorSizeMin, FloorSizeMax);
                float scaleY = UnityEngine.Random.Range(FloorSizeMin, FloorSizeMax);
                Vector3 scale = new Vector3(scaleX, scaleY, 1);

                GetFloor(type, pos, scale);
            }

            // Gives the repeating floor timer a full interval again after this spawn.
            createFloorTime.ResetDuration(AutoCreateFloorTime); //重新紀錄時間
        }
    }

    private void GetFloor(ObjColorType type, Vector3 pos, Vector3 scale)
    {
        // The pool index is the color's enum value, matching mFloorPR's name order.
        GameObject obj = mFloorPR.Use((int)type, pos);
        obj.transform.localScale = scale;
        mObjList.Add(obj);
    }

    private void CreateHp()
    {
        Transform trans = mOtherPR.Use((int)ObjType.Hp, GetPos()).transform;

        // The bonus grows with finishes: mFinish 4 gives 7 jumps.
        int addHp = mFinish + ExtraHpValue;

        if (hpDic.ContainsKey(trans))
        {
            HpCtrl data = hpDic[trans];
            data.Set(addHp);
        }
        else
        {
            HpCtrl data = new HpCtrl(trans);
            data.Set(addHp);
            hpDic.Add(trans, data);
        }

        mObjList.Add(trans.gameObject);
    }

    /// <summary>
    /// The dictionary indexer throws for a transform that CreateHp never registered.
    /// </summary>
    public HpCtrl GetHp(Transform trans)
    {
        return hpDic[trans];
    }

    private void CreateBullet()
    {
        // No bullets appear until the first finish.
        if (mFinish <= 0)
            return;

        // One more bullet per 10 finishes, up to three: 5 gives 1, 12 gives 2, 25 gives 3.
        int count = 1 + mFinish / 10;

        if (count > BulletAmountMax)
            count = BulletAmountMax;

        List<float> posXList = new List<float>(bulletPosXList);

        for (int i = 0; i < count; i++)
        {
            int indexPosX = UnityEngine.Random.Range(0, posXList.Count);
            float posX = posXList[indexPosX];
            // Slot values are distinct, so removing by value drops exactly the one picked.
            posXList.Remove(posX);
            Vector2 pos = new Vector2(posX, LowestPositionY);

            Transform trans = mOtherPR.Use((int)ObjType.Bullet, pos).transform;

            // Damage is three times the finishes: at mFinish 4 a bullet takes 12 jumps.
            int addAtk = mFinish * BulletAtkDouble;

            if (bulletDic.ContainsKey(trans))
            {
                BulletCtrl data = bulletDic[trans];
                data.Set(addAtk);
            }
            else
            {
                BulletCtrl data = new BulletCtrl(trans);
                data.Set(addAtk);
                bulletDic.Add(trans, data);
            }

            mObjList.Add(trans.gameObject);
        }
    }

    public BulletCtrl GetBullet(Transform trans)
    {
        return bulletDic[trans];
    }

    /// <summary>
    /// Deactivates leftovers from a previous run; the pool objects stay for reuse.
    /// </summary>
    private void ClearObj()
    {
        foreach (var item in mObjList)
            item.SetActive(false);

        mObjList.Clear();
    }

    /// <summary>
    /// Called from IceCubeCtrl when a tile, pickup or bullet is hit, and from UpdateObj for objects
    /// past the top.
    /// </summary>
    public void RemoveObj(GameObject obj)
    {
        obj.SetActive(false);
        mObjList.Remove(obj);
    }
    #endregion

    #region 遊戲結束
    /// <summary>
    /// Ends the run: the clock stops, all three timers end, and the cube hides. The play panel
    /// returns after 1 s, and a new record shows after 2 s when RecordSave returns true. The record
    /// text refreshes after saving.
    /// </summary>
    public void GameOver()
    {
        SetGameStatus(GameStatus.End);

        hpTimer.End();
        bulletTimer.End();
        createFloorTime.End();

        iceCubeCtrl.SetActive(false);
        newRecord.SetActive(false);

        K_Timer.CreateTimeEnd(1, () => playPanel.SetActive(true));  //伴隨時間1秒開啟播放面板

        if (K_PlayerData.instance.RecordSave(mFinish, mTime)) //紀錄存檔
            K_Timer.CreateTimeEnd(2, () => newRecord.SetActive(true)); //伴隨時間2秒開啟新紀錄

        UpdateRecordText();

        if (mController != null)
        {
            mController.propagandaCtrl.Show();
            mController.admobCtrl.ShowBanner();
            mController.admobCtrl.ShowInterstitial();
        }

        K_AudioManager.Play(K_AudioType.GameOver);
    }
    #endregion 

    #region 完成
    /// <summary>
    /// Called by IceCubeCtrl when jumps pass 100; the run effect is handed the finish text
    /// transform as its target.
    /// </summary>
    public void TriggerFinish()
    {
        K_EffectController.UseEffect(K_EffectType.FinishStart, iceCubeCtrl.transform.position);

        GameObject effect = K_EffectController.UseEffect(K_EffectType.FinishRun, iceCubeCtrl.transform.position);
        FinishRunCtrl ctrl = effect.GetComponent<FinishRunCtrl>();
        ctrl.Set(finishText.transform);
    }

    /// <summary>
    /// With isEffect, the game also speeds up by AddSpeedValue, for example from 2.0 to 2.2, and
    /// the end effect plays at the finish counter.
    /// </summary>
    public void AddFinish(int value, bool isEffect = false)
    {
        mFinish += value;

        UpdateFinishText();

        if (isEffect)
        {
            AddSpeed();

            // The text position is treated as a screen point, with z 10 as the distance from the
            // camera for the world conversion.
            K_EffectController.UseEffect(K_EffectType.FinishEnd, Camera.main.ScreenToWorldPoint(finishText.transform.position + new Vector3(0, 0, 10)));
        }
    }

    private void UpdateFinishText()
    {
        finishText.text = mFinish.ToString();
    }
    #endregion 

    #region 紀錄
    private void UpdateRecordText()
    {
        recordFinishText.text = mPlayerData.recordFinish.ToString();

        recordTimeText.text = GetTime(mPlayerData.recordTime);
    }
    #endregion

    #region 按鈕事件
    /// <summary>
    /// Each round gets a fresh floor timer, which GameOver ends again.
    /// </summary>
    public void OnPlayBtn() //開始遊戲
    {
        createFloorTime = K_Timer.CreateRepeat(AutoCreateFloorTime, AutoCreateFloorTime, () => CreateFloor(false)); //重複創建物件
        GamePlay();
    }

    /// <summary>
    /// Replays the tutorial; the floor timer is started later by OnTeachTryIt.
    /// </summary>
    public void OnTeachingBtn() //教學遊戲
    {
        GamePlayTeaching();
    }

    public void OnRankingBtn()
    {
        K_GPGController.ShowLeaderboard(Bounce100.leaderboard_bounce100);
    }
    #endregion
}
