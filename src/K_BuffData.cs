/*
 * State of one active buff: key, lifetime timer, stacked value, stack count and optional effect.
 */
using UnityEngine;

public class K_BuffData
{
    public string certificate;
    public K_Timer timer;
    public float value;
    public int count;
    public GameObject effect;
}
