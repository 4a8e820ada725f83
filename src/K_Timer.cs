/*
 * Pooled countdown timers driven by Unity's per-frame Update. Each static factory takes an
 * instance from a K_Recycle pool and sets its mode, times and callbacks. Update then subtracts
 * deltaTime from mTime each frame. TimeEnd fires mAction once and then deactivates. Repeat fires
 * mAction every repeatTime. Duration fires mDurationAction periodically until its end. A negative
 * start time makes TimeEnd and Duration timers never end on their own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class K_Timer : MonoBehaviour
{

    public K_TimerType timerType { private set; get; }

    float mTime = 0f;
    public float time
    {
        get { return mTime; }
    }
    /// <summary>
    /// After each Repeat fire, mTime restarts from this value. With time 1 and repeatTime 0.5,
    /// fires come near 1s, then 1.5s, 2s, and so on.
    /// </summary>
    float mRepeatTime = 0f;


    float mDurationTime = 0f;
    float mDurationTimeDelta = 0f;
    /// <summary>
    /// Set when the start time is negative; TimeEnd and Duration then skip the countdown, so only
    /// End or Close stop them.
    /// </summary>
    bool mIsInfiniteTime = false;



    bool mIsProcess = false;
    System.Action mAction = null;
    System.Action mDurationAction = null;
    System.Action<float> mProcessAction = null;

    void Update()
    {
        switch (timerType)
        {
            case K_TimerType.TimeEnd:
                {
                    if (mIsInfiniteTime) return;

                    // End runs on the frame after mTime drops to zero or below. With mTime 0.05
                    // and deltaTime 0.1, mTime becomes -0.05 on this frame and End runs on the
                    // next.
                    if (mTime > 0)
                    {
                        mTime -= Time.deltaTime;
                    }
                    else
                    {
                        End();
                    }
                    break;
                }

            case K_TimerType.Repeat:
                {
                    if (mTime > 0)
                    {
                        mTime -= Time.deltaTime;
                    }
                    else
                    {
                        mTime = mRepeatTime;
                        mAction();
                    }
                    break;
                }

            case K_TimerType.Duration:
                {

                    // The accumulator fires on the frame after it reaches mDurationTime and resets
                    // to 0, dropping any overshoot, so each period lasts at least durationTime
                    // plus one frame.
                    if (mDurationTimeDelta < mDurationTime)
                    {
                        mDurationTimeDelta += Time.deltaTime;

                    }
                    else
                    {
                        mDurationTimeDelta = 0;
                        mDurationAction();

                    }

                    // Infinite Duration timers still fire the periodic callback; only the
                    // countdown is skipped.
                    if (mIsInfiniteTime) return;

                    if (mTime > 0)
                    {
                        mTime -= Time.deltaTime;

                    }
                    else
                    {
                        End();
                    }

                    break;
                }
        }

        // Receives the remaining time, which can be negative. It also runs on the frame End
        // deactivates the object.
        if (mIsProcess)
        {
            mProcessAction(mTime);

        }
    }



    /// <summary>
    /// Overwrites the remaining time but leaves mIsInfiniteTime unchanged.
    /// </summary>
    public void ResetDuration(float duration)
    {
        mTime = duration;
    }

    /// <summary>
    /// Only extends: with mTime 2, a duration of 5 sets 5, while 1 leaves 2.
    /// </summary>
    public void ResetDurationMore(float duration)
    {
        if (mTime < duration)
        {
            mTime = duration;
        }
    }

    /// <summary>
    /// In TimeEnd and Duration modes this fires the end callback; Repeat only deactivates.
    /// </summary>
    public void End()
    {
        switch (timerType)
        {
            case K_TimerType.TimeEnd:
                mAction();
                gameObject.SetActive(false);
                break;

            case K_TimerType.Repeat:
                gameObject.SetActive(false);
                break;

            case K_TimerType.Duration:
                mAction();
                gameObject.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Deactivates without firing any callback.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    #region
    /// <summary>
    /// Instances are reused, so each factory resets the fields its mode reads.
    /// </summary>
    static K_Recycle<K_Timer> recycle = new K_Recycle<K_Timer>("K_Timer");
    public static K_Timer CreateTimeEnd(float time, System.Action action, System.Action<float> processAction = null)
    {
        K_Timer timer = recycle.Create();
        timer.timerType = K_TimerType.TimeEnd;
        timer.mTime = time;
        timer.mIsInfiniteTime = timer.mTime < 0;
        timer.mAction = action;
        if (timer.mAction == null)
        {
            timer.mAction = () => { ;};   
        }
        timer.mProcessAction = processAction;
        timer.mIsProcess = timer.mProcessAction != null;


        return timer;
    } 

    public static K_Timer CreateRepeat(float time, float repeatTime, System.Action action, System.Action<float> processAction = null)
    {
        K_Timer timer = recycle.Create();
        timer.timerType = K_TimerType.Repeat;
        timer.mTime = time;
        timer.mRepeatTime = repeatTime;

        // Only logs; the timer is still returned.
        if (timer.mRepeatTime <= 0)
        {
            Debug.LogError("重複時間不能小於0");
        }
        timer.mAction = action;
        if (timer.mAction == null)
        {
            timer.mAction = () => {; };
        }
        timer.mProcessAction = processAction;
        timer.mIsProcess = timer.mProcessAction != null;

        return timer;
    }

    public static K_Timer CreateDuration(float time, System.Action action, float durationTime, System.Action durationAction, System.Action<float> processAction = null)
    {

        // A negative durationTime falls back to a plain TimeEnd timer and ignores durationAction.
        if (durationTime < 0) return CreateTimeEnd(time, action, processAction);
        K_Timer timer = recycle.Create();
        timer.timerType = K_TimerType.Duration;
        timer.mTime = time;
        timer.mIsInfiniteTime = timer.mTime < 0;
        timer.mAction = action;
        if (timer.mAction == null)
        {
            timer.mAction = () => { ;};
        }
        timer.mDurationTime = durationTime;
        timer.mDurationTimeDelta = 0;
        timer.mDurationAction = durationAction;
        if (timer.mDurationAction == null)
        {
            Debug.LogError("持續時間不能沒有事件");
        }

        #region process

        timer.mProcessAction = processAction;
        timer.mIsProcess = timer.mProcessAction != null;
        #endregion

        return timer;
    }
    #endregion
}
