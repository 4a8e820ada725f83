/*
 * Static front for a pool of effect prefabs named after K_EffectType; Initial must run before any
 * use.
 */
using System;
using UnityEngine;

public class K_EffectController
{
    private static K_PrefabRecycle mEffect;

    public static void Initial(int createAmount)
    {
        // The prefab index is the enum's integer value, so K_EffectType values must follow their
        // declaration order from 0.
        mEffect = new K_PrefabRecycle(K_PubType.EffectPath, Enum.GetNames(typeof(K_EffectType)));

        mEffect.Create(createAmount);
    }

    public static GameObject UseEffect(K_EffectType type, Vector3 pos)
    {
        return mEffect.Use((int)type, pos);
    }

    public static GameObject UseEffect(K_EffectType type, Transform trans)
    {
        return mEffect.Use((int)type, trans);
    }

    public static GameObject GetEffect(K_EffectType type, Vector3 pos)
    {
        return mEffect.Get((int)type, pos);
    }
}
