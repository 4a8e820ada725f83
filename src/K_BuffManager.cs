/*
 * Tracks timed buffs on one target by certificate. A repeat Add extends the existing timer and
 * stacks value up to countMax. A new certificate gets an entry, an effect from a shared prefab
 * pool and a timer whose end hides the effect, reports the final value and removes the entry. Call
 * the static Initial first, then Set, then Add.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class K_BuffManager
{
    private static K_PrefabRecycle mEffect;

    private GameObject mOnlyEffect;
    private bool mIsOnly;
    /// <summary>
    /// In shared-effect mode, tracks whether the single effect object is currently shown.
    /// </summary>
    private bool mIsEffectEnable;

    private Transform mTargetTrans;
    private Action<string, float> mEndAction;
    private List<K_BuffData> mList = new List<K_BuffData>();



    public static void Initial(int createAmount)
    {
        mEffect = new K_PrefabRecycle(K_PubType.BuffEffectPath, Enum.GetNames(typeof(K_BuffEffectType)));
        mEffect.Create(createAmount);
    }

    public K_BuffAddType Add(K_BuffEffectType type, string certificate, float value, int countMax, float duration)
    {
        return Add(type, certificate, value, countMax, duration, null, -1);
    }

    public K_BuffAddType Add(K_BuffEffectType type, string certificate, float value, int countMax, float duration, Action continuedAction, float eventTime)
    {
        foreach (K_BuffData target in mList)
        {
            if (target.certificate == certificate)
            {
                // Duration is extended even when the stack is already full.
                target.timer.ResetDurationMore(duration);

                if (target.count < countMax)
                {
                    target.count++;
                    target.value += value;

                    return K_BuffAddType.Success;
                }
                else
                {
                    return K_BuffAddType.UpdateDuration;
                }
            }
        }



        K_BuffData dataNew = new K_BuffData();

        dataNew.certificate = certificate;

        if (mIsOnly)
        {
            if (mIsEffectEnable == false)
            {
                mIsEffectEnable = true;
                mOnlyEffect = mEffect.Use((int)type, mTargetTrans);
            }
        }
        else
        {
            dataNew.effect = mEffect.Use((int)type, mTargetTrans);
        }

        // The end callback runs when this buff's timer finishes; in shared mode the effect is
        // hidden only when this is the last entry, checked before the entry removes itself.
        dataNew.timer = K_Timer.CreateDuration(duration, () =>
        {
            if (mIsOnly)
            {
                //最後一個Buff結束才關閉共用特效
                if (mList.Count == 1)
                {
                    mIsEffectEnable = false;
                    mOnlyEffect.SetActive(false);
                }
            }
            else
            {
                dataNew.effect.SetActive(false);
            }


            if (mEndAction != null)
            {
                mEndAction.Invoke(certificate, dataNew.value);
            }


            mList.Remove(dataNew);
        }, eventTime, () =>
        {
            continuedAction();
        });

        mList.Add(dataNew);


        // The new entry starts at count 0 and value 0, so this call stacks the first value through
        // the branch above: with value 5 and countMax 3 it becomes count 1, value 5 and returns
        // Success. With countMax 0 it returns UpdateDuration and the value stays 0.
        return Add(type, certificate, value, countMax, duration);
    }

    public void Set(bool isOnly, Transform targetTrans, Action<string, float> endAction)
    {
        mIsOnly = isOnly;
        mTargetTrans = targetTrans;
        mEndAction = endAction;
    }

    public void Close()
    {
        if (mList.Count > 0)
        {
            // Iterates a copy because the end callbacks remove entries from mList.
            var listClone = mList.ToArray();

            for (int i = 0; i < listClone.Length; i++)
            {
                listClone[i].timer.End();
            }
        }
    }

    public K_BuffData GetData(string certificate)
    {
        foreach (K_BuffData target in mList)
        {
            if (target.certificate == certificate)
            {
                return target;
            }
        }

        // A missing certificate gives a fresh empty record, with count 0, value 0 and no timer,
        // which is not added to the list.
        return new K_BuffData();
    }
}
