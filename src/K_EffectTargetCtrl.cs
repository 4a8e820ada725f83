/*
 * Shows its object; when the animation event fires, it runs the action given to Set once and hides
 * the object again.
 */
using System;
using UnityEngine;

public class K_EffectTargetCtrl : MonoBehaviour
{
    private Action mAction;

    public void Set(Action action)
    {
        mAction = action;

        gameObject.SetActive(true);
    }

    public void AnimEvent()
    {
        mAction();

        gameObject.SetActive(false);
    }
}
