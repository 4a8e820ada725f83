/*
 * Resets a transform's local position, rotation and scale to their identity values.
 */
using UnityEngine;

public static class ZaltaRexStatic {
    public static void DefaultTransform(this Transform trans) {
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }
}
