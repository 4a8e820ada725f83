/*
 * Broadcasts one argument to every callback registered under a certificate, each entry wrapping a
 * K_ActionDelegate<T1>.
 */
using UnityEngine;

public class K_ActionCtrl<T1> : K_ActionBase
{
    public void Invoke(T1 obj1)
    {
        // The same obj1 goes to each entry; entries must be K_ActionAttributes<T1> for the cast to
        // succeed.
        foreach (K_ActionAttributes<T1> target in dic.Values)
        {
            target.Invoke(obj1);
        }
    }
}

public class K_ActionAttributes<T1> : K_ActionAttributesBase
{
    private K_ActionDelegate<T1> mAction;

    public K_ActionAttributes(string certificate, K_ActionDelegate<T1> action)
    {
        this.certificate = certificate;

        mAction = action;
    }

    public void Invoke(T1 obj1)
    {
        mAction(obj1);
    }
}
