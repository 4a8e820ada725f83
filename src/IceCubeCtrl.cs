/*
 * Controls the player's cube: a tap on the left or right screen half launches it diagonally if it
 * has jumps, spending one count per jump. Trigger contacts apply the rules. A floor of the cube's
 * color adds one plus the combo bonus and bounces it, while a wrong color removes half the count,
 * at least one, and resets the combo. Hp adds and bullets subtract their GameController values,
 * and Death calls GameOver. Every floor hit removes the tile and asks CreateFloor for new ones.
 * Passing 100 jumps resets the count to 10 and reports a finish.
 */
using ZaltaRex.String;
using TMPro;
using UnityEngine;

/// <summary>
/// Idle repositions and resets the cube; Run is set on each jump and does nothing else.
/// </summary>
public enum IceCubeStatus
{
    None,
    Idle,
    Run,
}

public class IceCubeCtrl : MonoBehaviour
{
    #region 物件
    public Rigidbody2D body2D;
    public TMP_Text jumpCountText;
    public TextMeshProUGUI comboText;
    public SpriteRenderer spriteRenderer;
    #endregion

    #region 私有資料
    private IceCubeStatus mIceCubeStatus;           //冰塊狀態
    private ObjColorType mObjColorType;             //物件顏色類型
    /// <summary>
    /// When false, IsJump refuses every jump; the tutorial toggles it.
    /// </summary>
    private bool mIsJump;                           //是否跳該
    /// <summary>
    /// Can go negative after wrong tiles or bullets; a matching tile then gives no reward.
    /// </summary>
    private int mJumpCount;                         //跳躍次數
    private int mComboCount;                        //連續次數
    /// <summary>
    /// Bonus jumps per correct tile, equal to the combo divided by 10.
    /// </summary>
    private int mJumpExtraValue;                    //額外跳躍次數數值

    /// <summary>
    /// Pool index 0 is the floating label for jump changes.
    /// </summary>
    private K_PrefabRecycle mOtherPR = new K_PrefabRecycle("ScenesObj/Other/Prefab",    //物件-其他
        new string[] { "AddJump" });
    /// <summary>
    /// Indices 0 and 1 are the left and right jump effects.
    /// </summary>
    private K_PrefabRecycle mEffectPR = new K_PrefabRecycle(K_PubType.EffectPath,    //物件-效果
        new string[] { "JumpLeft", "JumpRight" });
    #endregion 

    #region 設定資料
    private const float upPower = 200;              //向上力量
    private const float leftRightPower = 100;       //左右力量
    private const float BounceUpPower = 300;        //反彈力量
    private const int JumpCountDefualt = 10;        //跳躍次數-預設
    /// <summary>
    /// Crossing this resets the count to JumpCountDefualt and counts a finish.
    /// </summary>
    private const int FinishCountMax = 100;         //完成數量上限
    private const int ShowComboMax = 3;             //顯示combo數量上限
    private const int JumpExtraComboCount = 10;     //額外數量-Combo次數
    #endregion

    #region 事件
    private void Start()
    {
        mOtherPR.Create(1);
        mEffectPR.Create(1);
    }
    private void Update()
    {
        //按下
        if (Input.GetMouseButtonDown(0))
        {
            //螢幕位置X小於等於螢幕寬度一半
            if (Input.mousePosition.x <= Screen.width / 2)
            {
                // Taps exactly at the midpoint count as left; Screen.width / 2 is integer
                // division.
                JumpLeft();
            }
            //螢幕位置X大於螢幕寬度一半
            else
            {
                JumpRight();
            }
        }

        // Keeps the count label over the cube every frame by converting its world position to
        // screen space.
        UpdateJumpCountTextPos();
    }
    #endregion

    #region 跳躍
    //設定跳躍
    public void SetJump(bool isJump)
    {
        mIsJump = isJump;
    }

    //否跳躍
    private bool IsJump()
    {
        //不跳躍
        if (!mIsJump)
            return false;

        //數量是否為 0 
        if (mJumpCount <= 0)
            return false;

        // Past the guards the jump is committed: one count is spent and velocity is zeroed, so
        // every jump's force starts from rest.
        SetStatus(IceCubeStatus.Run);

        AddJumpCount(-1);

        //停止
        body2D.velocity = new Vector2();

        //播放音效
        K_AudioManager.Play(K_AudioType.Jump);

        return true;
    }

    //左跳
    public void JumpLeft()
    {
        //跳躍
        if (IsJump())
        {
            // 設定力量
            body2D.AddForce(Vector3.up * upPower + Vector3.left * leftRightPower);
            // Left jumps spin one way and right jumps the other, and the effect spawns on the side
            // opposite the jump.
            body2D.AddTorque(10);

            //使用特效
            mEffectPR.Use(0, transform.position + new Vector3(0.25f, -0.25f));
        }
    }

    //右跳
    public void JumpRight()
    {
        //跳躍
        if (IsJump())
        {
            // 設定力量
            body2D.AddForce(Vector3.up * upPower + Vector3.right * leftRightPower);
            body2D.AddTorque(-10);

            //使用特效
            mEffectPR.Use(1, transform.position + new Vector3(-0.25f, -0.25f));
        }
    }

    private void UpdateJumpCountTextPos()
    {
        jumpCountText.transform.position = Camera.main.WorldToScreenPoint(transform.position);
    }
    #endregion 

    #region 狀態
    public void SetStatus(IceCubeStatus status)
    {
        mIceCubeStatus = status;

        switch (mIceCubeStatus)
        {
            case IceCubeStatus.Idle:
                // Idle puts the cube back at (0, 4), resets jumps to 10 and the combo, shows the
                // cube and gives it a spin.
                transform.position = new Vector3(0, 4, 0);
                UpdateJumpCountTextPos();
                ResetJumpCount();
                ResetCombo();
                SetActive(true);
                body2D.AddTorque(10);
                break;
            case IceCubeStatus.Run:
                break;
        }
    }
    #endregion

    #region 顏色
    public void SetColorType(ObjColorType type)
    {
        mObjColorType = type;

        switch (mObjColorType)
        {
            case ObjColorType.Red:
                spriteRenderer.color = Color.red;
                break;
            case ObjColorType.Yellow:
                spriteRenderer.color = Color.yellow;
                break;
            case ObjColorType.Blue:
                spriteRenderer.color = Color.blue;
                break;
            case ObjColorType.Green:
                spriteRenderer.color = Color.green;
                break;
            case ObjColorType.Purple:
                // Purple has no Color preset, so it is built from RGB 0.5, 0, 1.
                spriteRenderer.color = new Color(0.5f,0,1,1);
                break;
        }
    }
    #endregion 

    #region 數量
    /// <summary>
    /// Applies a change, handles the rollover past 100, optionally floats a signed label, and
    /// always refreshes the count text. Example: 98 plus 5 is 103, which resets to 10 and triggers
    /// a finish, while the label still shows +5.
    /// </summary>
    private void AddJumpCount(int value, bool isEffect = false)
    {
        mJumpCount += value;

        //大於遊戲完成上限
        if (mJumpCount > FinishCountMax)
        {
            // The count is reset, not reduced, so any overshoot above 100 is lost.
            mJumpCount = JumpCountDefualt;
            GameController.instance.TriggerFinish();

            K_AudioManager.Play(K_AudioType.Get100);
        }

        //效果
        if (isEffect)
        {
            // Zero shows as +0; negatives already carry their minus sign.
            if (value >= 0)
                mOtherPR.Use(0, transform.position).GetComponent<AddJumpCtrl>().Set("+" + value);
            else
                mOtherPR.Use(0, transform.position).GetComponent<AddJumpCtrl>().Set(value.ToString());
        }

        jumpCountText.text = mJumpCount.ToString();
    }
    #endregion

    /// <summary>
    /// Counts consecutive correct tiles; the text appears from the third, and the bonus is combo /
    /// 10, so 9 gives 0, 10 gives 1 and 25 gives 2.
    /// </summary>
    private void AddCombo()
    {
        mComboCount++;

        if (mComboCount >= ShowComboMax)
        {
            comboText.text = "Combo " + mComboCount;
            mJumpExtraValue = mComboCount / JumpExtraComboCount;

            //大於 0 
            if (mJumpExtraValue > 0)
                comboText.text += SetString.Color("\n+" + mJumpExtraValue, EColor.Green);

            // Toggling off and on re-runs the text object's on-enable behaviour even when it is
            // already shown.
            comboText.gameObject.SetActive(false);
            comboText.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Called on wrong tiles and at Idle; it also hides the combo text.
    /// </summary>
    private void ResetCombo()
    {
        mComboCount = 0;
        mJumpExtraValue = 0;
        comboText.gameObject.SetActive(false);
    }

    /// <summary>
    /// The count label lives outside this object, so it is toggled separately.
    /// </summary>
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
        jumpCountText.enabled = isActive;
    }

    public void ResetJumpCount()
    {
        // Adds the difference to 10, so 37 gets -27; the text updates through AddJumpCount and no
        // finish fires.
        AddJumpCount(-mJumpCount + JumpCountDefualt);
    }

    #region 觸發
    /// <summary>
    /// Applies a floor hit, then always removes the tile and asks for new floors; CreateFloor's
    /// default recolors the cube.
    /// </summary>
    private void TriggerColor(ObjColorType type, GameObject obj)
    {
        if (mObjColorType == type) //判斷顏色是否正確
        {
            if (mJumpCount >= 0) //大於等於 0
            {
                // AddCombo runs first, so the tenth consecutive hit already earns its bonus: 1 + 1
                // = 2 jumps.
                AddCombo();

                //增加數量(+額外數量)
                AddJumpCount(1 + mJumpExtraValue, true);

                BounceUp(obj);

                K_EffectController.UseEffect(K_EffectType.FloorCorrect, transform.position);
                K_AudioManager.Play(K_AudioType.FloorCorrect);
            }
            //小於 0 
            else
            {
                K_EffectController.UseEffect(K_EffectType.FloorError, transform.position);
                K_AudioManager.Play(K_AudioType.FloorError);
            }

            
        }
        else //顏色不正確
        {
            // Half the count, at least one: 7 loses 3, 1 drops to 0, and 0 drops to -1.
            int value = mJumpCount / 2;

            if (value <= 0)
                value = 1;

            //減少數量
            AddJumpCount(-value, true);

            ResetCombo();

            //大於等於 0 
            if(mJumpCount >= 0)
                BounceUp(obj);

            K_EffectController.UseEffect(K_EffectType.FloorError, transform.position);
            K_AudioManager.Play(K_AudioType.FloorError);
        }

        //移除地版
        GameController.instance.RemoveObj(obj);

        //創建地版
        GameController.instance.CreateFloor();
    }

    /// <summary>
    /// Bounces only when the cube is no more than 0.1 below the tile's center, that is, landing
    /// from above. Vertical speed is cleared and horizontal speed kept before an upward force of
    /// 300 is applied.
    /// </summary>
    private void BounceUp(GameObject obj)
    {
        //判斷冰塊位置與物件位置
        if (transform.position.y + 0.1f >= obj.transform.position.y)
        {
            //持續
            body2D.velocity = new Vector2(body2D.velocity.x, 0);
            body2D.AddForce(Vector3.up * BounceUpPower);
        }
    }

    /// <summary>
    /// Tags are built the same way as GameController's prefab names, so each floor color, Hp and
    /// Bullet maps to its case; unknown tags do nothing.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            //紅
            case nameof(ObjColorType.Red) + "Floor":
                TriggerColor(ObjColorType.Red, collision.gameObject);
                break;
            //黃
            case nameof(ObjColorType.Yellow) + "Floor":
                TriggerColor(ObjColorType.Yellow, collision.gameObject);
                break;
            //藍
            case nameof(ObjColorType.Blue) + "Floor":
                TriggerColor(ObjColorType.Blue, collision.gameObject);
                break;
            //綠
            case nameof(ObjColorType.Green) + "Floor":
                TriggerColor(ObjColorType.Green, collision.gameObject);
                break;
            //紫
            case nameof(ObjColorType.Purple) + "Floor":
                TriggerColor(ObjColorType.Purple, collision.gameObject);
                break;
            //其他-血量
            case nameof(ObjType.Hp):
                // Values come from GameController's dictionaries, keyed by the pooled transform
                // that touched the cube.
                int addHp = GameController.instance.GetHp(collision.transform).addHp;
                AddJumpCount(addHp,true);
                GameController.instance.RemoveObj(collision.gameObject);
                K_EffectController.UseEffect(K_EffectType.Hp, transform.position);
                K_AudioManager.Play(K_AudioType.Hp);
                break;
            //其他-子彈
            case nameof(ObjType.Bullet):
                int bulletAtk = GameController.instance.GetBullet(collision.transform).atk;
                AddJumpCount(-bulletAtk, true);
                GameController.instance.RemoveObj(collision.gameObject);
                K_EffectController.UseEffect(K_EffectType.Bullet, transform.position);
                K_AudioManager.Play(K_AudioType.Bullet);
                break;
                 
            //牆壁
            case "Wall":
                // Walls stop all motion rather than reflecting it.
                body2D.velocity = new Vector2();
                break;
            //死亡區域
            case "Death":
                GameController.instance.GameOver();
                break;
        }
    }
    #endregion
}
