/*
 * Mutable state handed to a data callback; K_ActionDataCtrl sets isEnable before each add and
 * remove call.
 */
using UnityEngine;

public class K_ActionDataAttributeData
{
    public bool isEnable;
    public bool isTrigger;

    public float coe1;
    public float coe2;

    public int value1;
    public int value2;
    public int value3;
    public int count1;
}
