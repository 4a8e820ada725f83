/*
 * Five tile colors, ordered to match the floor prefab names and cube colors.
 */
using UnityEngine;

public enum ObjColorType
{
    Red,
    Yellow,
    Blue,
    Green,
    Purple,
}
