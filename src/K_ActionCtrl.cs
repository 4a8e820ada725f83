/*
 * Runs every registered no-argument callback in turn; each entry wraps one K_ActionDelegate under
 * a certificate key.
 */
using UnityEngine;


public class K_ActionCtrl : K_ActionBase
{
    public void Invoke()
    {
        // Every stored entry must be a K_ActionAttributes, since the loop casts each value to it.
        foreach (K_ActionAttributes target in dic.Values)
        {
            target.Invoke();
        }
    }
}


public class K_ActionAttributes : K_ActionAttributesBase
{
    private K_ActionDelegate mAction;

    public K_ActionAttributes(string certificate, K_ActionDelegate action)
    {
        this.certificate = certificate;

        mAction = action;
    }

    public void Invoke()
    {
        mAction();
    }
}
