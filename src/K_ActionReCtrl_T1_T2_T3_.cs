/*
 * Threads obj1 through every registered callback, feeding each result into the next, while obj2
 * and obj3 stay fixed context for all of them.
 */
using UnityEngine;

public class K_ActionReCtrl<T1, T2, T3> : K_ActionBase
{
    public T1 Invoke(T1 obj1, T2 obj2, T3 obj3)
    {
        foreach (K_ActionReAttributes<T1, T2, T3> target in dic.Values)
        {
            // Order follows the dictionary's enumeration, which matters when callbacks do not
            // commute; an empty registry returns obj1 as given.
            obj1 = target.Invoke(obj1, obj2, obj3);
        }
        return obj1;
    }
}

public class K_ActionReAttributes<T1, T2, T3> : K_ActionAttributesBase
{
    private K_ActionReDelegate<T1, T2, T3> mAction;

    public K_ActionReAttributes(string certificate, K_ActionReDelegate<T1, T2, T3> action)
    {
        this.certificate = certificate;

        mAction = action;
    }

    public T1 Invoke(T1 obj1, T2 obj2, T3 obj3)
    {
        return mAction(obj1, obj2, obj3);
    }
}
