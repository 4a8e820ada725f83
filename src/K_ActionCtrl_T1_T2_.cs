/*
 * Broadcasts two arguments to every callback registered under a certificate, each entry wrapping a
 * K_ActionDelegate<T1, T2>; the controller enumerates and the entry forwards.
 */
using UnityEngine;

public class K_ActionCtrl<T1, T2> : K_ActionBase
{
    public void Invoke(T1 obj1, T2 obj2)
    {
        // Stored entries must be K_ActionAttributes<T1, T2>, since the loop casts each value to
        // that type.
        foreach (K_ActionAttributes<T1, T2> target in dic.Values)
        {
            target.Invoke(obj1, obj2);
        }
    }
}


public class K_ActionAttributes<T1, T2> : K_ActionAttributesBase
{
    private K_ActionDelegate<T1, T2> mAction;

    public K_ActionAttributes(string certificate, K_ActionDelegate<T1, T2> action)
    {
        this.certificate = certificate;

        mAction = action;
    }

    public void Invoke(T1 obj1, T2 obj2)
    {
        mAction(obj1, obj2);
    }
}
