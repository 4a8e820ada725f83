/*
 * Registry whose callbacks are told when they start and stop. Adding an entry runs its callback
 * once with isEnable true, and removing it runs the callback once more with isEnable false. Invoke
 * reruns all of them with their current data.
 */
using ZaltaRex.String;
using UnityEngine;

public class K_ActionDataCtrl : K_ActionBase
{
    public void AddData(K_ActionDataAttributes actionData)
    {
        actionData.mData.isEnable = true;

        // The callback runs before the entry is stored, so it sees isEnable true while the entry
        // is not yet in the registry.
        actionData.Invoke();


        Add(actionData);
    }

    public override void Remove(string certificate, bool isNeedClone = false)
    {
        K_ActionDataAttributes target = null;

        // Finds the entry by scanning values rather than by key; the certificate must be present,
        // otherwise target stays null.
        foreach (K_ActionDataAttributes targetTmp in dic.Values)
        {
            if (targetTmp.certificate == certificate)
            {
                target = targetTmp;
                break;
            }
        }

        target.mData.isEnable = false;

        // This final call with isEnable false lets the callback undo what it applied on add.
        target.Invoke();


        RemoveTarget(target, isNeedClone);
    }

    public void Invoke()
    {
        foreach (K_ActionDataAttributes target in dic.Values)
        {
            target.Invoke();
        }
    }
}

public class K_ActionDataAttributes : K_ActionAttributesBase
{
    private K_ActionDataDelegate<K_ActionDataAttributeData> mAction;

    public K_ActionDataAttributes(string certificate, K_ActionDataAttributeData data, K_ActionDataDelegate<K_ActionDataAttributeData> action)
    {
        this.certificate = certificate;
        this.mData = data;

        mAction = action;
    }

    public K_ActionDataAttributeData mData { get; private set; }

    public void Invoke()
    {
        mAction(mData);
    }
}
