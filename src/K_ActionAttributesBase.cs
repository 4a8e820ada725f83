/*
 * Base entry for the callback registries: a key, a reference count and two additive coefficients.
 */
using UnityEngine;

public class K_ActionAttributesBase
{
    public string certificate { get; protected set; }
    public int onlyCount;

    public float mCoe1;
    public float mCoe2;
}
