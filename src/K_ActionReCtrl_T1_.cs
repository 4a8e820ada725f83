/*
 * Passes a value through every registered callback in turn, each one receiving the previous one's
 * result, and returns the final value.
 */
using UnityEngine;

public class K_ActionReCtrl<T1> : K_ActionBase
{
    public T1 Invoke(T1 obj1)
    {
        foreach (K_ActionReAttributes<T1> target in dic.Values)
        {
            // Example: an entry adding 1 followed by one doubling turns 3 into 8; with no entries
            // the input comes back unchanged.
            obj1 = target.Invoke(obj1);
        }
        return obj1;
    }
}

public class K_ActionReAttributes<T1> : K_ActionAttributesBase
{
    private K_ActionReDelegate<T1> mAction;

    public K_ActionReAttributes(string certificate, K_ActionReDelegate<T1> action)
    {
        this.certificate = certificate;

        mAction = action;
    }

    public T1 Invoke(T1 obj1)
    {
        return mAction(obj1);
    }
}
