/*
 * Hides its object time seconds after each enable, so a reused effect switches itself off again.
 */
using UnityEngine;

public class K_EffectCtrl : MonoBehaviour
{
    public float time;


    public void OnEnable()
    {
        Invoke("Close", time);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }
}
