/*
 * Slot widget with a cooldown. Set fills it with player data and a sprite and marks it active.
 * CreateTimer starts or restarts a K_Timer that drives the cooldown overlay. IsUse reports whether
 * the slot is active, enabled and off cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class K_BarBase<PlayerData, Data> : K_DragItemBase
{
    public PlayerData playerData { get; private set; }
    public Data data { get; private set; }

    public int number;
    public Image cdImage;
    public bool isCD { get; private set; }
    public bool isDisable { get; protected set; }
    public bool isActive { get; protected set; }

    private float mTimeMax;
    private K_Timer timer;


    public void StartAction(float timeMax)
    {
        isCD = true;
        mTimeMax = timeMax;
    }

    public void ProcessAction(float time)
    {
        // Fill is time divided by the maximum; with mTimeMax 4 and time 1 the overlay is a quarter
        // full.
        cdImage.fillAmount = (1f / mTimeMax) * time;
    }

    public void EndAction()
    {
        cdImage.fillAmount = 0;

        CloseTimer();
    }

    public virtual void Set(PlayerData playerData, Data data, Sprite sprite)
    {
        this.playerData = playerData;
        this.data = data;

        isActive = true;
        icon.sprite = sprite;
    }

    public virtual void Close(Sprite sprite)
    {
        isActive = false;

        if (sprite)
        {
            icon.sprite = sprite;
        }


        CloseTimer();
    }

    public void SetDisable(bool isDisable)
    {
        this.isDisable = isDisable;
    }

    public bool IsUse()
    {
        return isActive && !isDisable && !isCD;
    }

    public void CreateTimer(float timeMax)
    {
        if (!isActive) return;

        // While already cooling down, the existing timer is reset instead of creating a second
        // one.
        if (isCD)
        {
            timer.ResetDuration(timeMax);

            StartAction(timeMax);
        }
        else
        {
            timer = K_Timer.CreateTimeEnd(timeMax, EndAction, ProcessAction);

            StartAction(timeMax);
        }
    }

    public void CloseTimer()
    {
        if (isCD)
        {
            // Cleared before calling EndAction, which calls CloseTimer again; the cleared flag
            // makes that nested call do nothing.
            isCD = false;

            EndAction();

            timer.End();
        }
    }
}
