/*
 * Adds up frame time; on the call that reaches the interval it returns true and restarts from
 * zero, so call isUpdate once per frame.
 */
using UnityEngine;

public class K_UpdateTimer {
    private float mUpdateTime;
    private float mTimeDelta;

    public K_UpdateTimer(float updateTime) {
        mUpdateTime = updateTime;
    }

    public bool isUpdate() {
        mTimeDelta += Time.deltaTime;

        bool isUpdate = mTimeDelta >= mUpdateTime;

        if (isUpdate) {
            mTimeDelta = 0;
        }

        return isUpdate;
    }
}
