/*
 * Keyed registry of callback entries that every controller type builds on. Entries are stored
 * under their certificate and can be reference-counted through AddOnly and RemoveOnly. Callers
 * adjust each entry's coefficients by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class K_ActionBase
{
    protected Dictionary<string, K_ActionAttributesBase> dic = new Dictionary<string, K_ActionAttributesBase>();


    public int Count { get { return dic.Count; } }


    public void Add(K_ActionAttributesBase actionData)
    {
        // Dictionary.Add throws on a certificate that is already present; use AddOnly for entries
        // that may be added more than once.
        dic.Add(actionData.certificate, actionData);
    }

    public void AddOnly(K_ActionAttributesBase actionData)
    {
        // A repeat add keeps the stored entry and only raises its count; the new object is
        // discarded.
        if (dic.ContainsKey(actionData.certificate))
        {
            dic[actionData.certificate].onlyCount++;
            return;
        }
        actionData.onlyCount = 1;

        Add(actionData);
    }


    public float GetCoe1(string certificate)
    {
        return dic[certificate].mCoe1;
    }

    public void AddCoe1(string certificate, float coeValue)
    {
        dic[certificate].mCoe1 += coeValue;
    }

    public float GetCoe2(string certificate)
    {
        return dic[certificate].mCoe2;
    }

    public void AddCoe2(string certificate, float coeValue)
    {
        dic[certificate].mCoe2 += coeValue;
    }


    public virtual void Remove(string certificate, bool isNeedClone = false)
    {
        var target = dic[certificate];

        RemoveTarget(target, isNeedClone);
    }

    public bool RemoveOnly(string certificate, bool isNeedClone = false)
    {
        var target = dic[certificate];

        // Pairs with AddOnly: two AddOnly calls give a count of 2, the first RemoveOnly drops it
        // to 1 and returns false, and the second removes the entry and returns true.
        target.onlyCount--;

        if (target.onlyCount >= 1)
        {
            Debug.Log("不移除 狀態還有");
            return false;
        }

        RemoveTarget(target, isNeedClone);

        return true;
    }

    protected void RemoveTarget(K_ActionAttributesBase target, bool isNeedClone)
    {
        // Swapping in a copy leaves the old dictionary untouched, so a foreach already running
        // over it is not broken, such as a subclass Invoke loop whose callback removes itself.
        if (isNeedClone)
        {
            var newDic = new Dictionary<string, K_ActionAttributesBase>(dic);

            newDic.Remove(target.certificate);

            dic = newDic;
        }
        else
        {
            dic.Remove(target.certificate);
        }
    }
}
