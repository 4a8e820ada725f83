/*
 * Broadcasts three arguments to every callback registered under a certificate, each entry wrapping
 * a K_ActionDelegate<T1, T2, T3>; registration and removal come from K_ActionBase.
 */
using UnityEngine;

public class K_ActionCtrl<T1, T2, T3> : K_ActionBase
{
    public void Invoke(T1 obj1, T2 obj2, T3 obj3)
    {
        // Stored entries must be K_ActionAttributes<T1, T2, T3> for the cast; all callbacks
        // receive the same three values.
        foreach (K_ActionAttributes<T1, T2, T3> target in dic.Values)
        {
            target.Invoke(obj1, obj2, obj3);
        }
    }
}


public class K_ActionAttributes<T1, T2, T3> : K_ActionAttributesBase
{
    private K_ActionDelegate<T1, T2, T3> mAction;

    public K_ActionAttributes(string certificate, K_ActionDelegate<T1, T2, T3> action)
    {
        this.certificate = certificate;

        mAction = action;
    }

    public void Invoke(T1 obj1, T2 obj2, T3 obj3)
    {
        mAction(obj1, obj2, obj3);
    }
}
