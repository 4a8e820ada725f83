/*
 * Wraps a transform and its child TextMeshPro label, keeping an attack value and showing it as
 * text whenever Set is called.
 */
using UnityEngine;
using TMPro;

public class BulletCtrl {
    private Transform trans;
    private TextMeshPro atkText;
    public int atk { get; private set; }

    public BulletCtrl(Transform trans) {
        this.trans = trans;

        atkText = trans.GetComponentInChildren<TextMeshPro>();
    }

    public void Set(int atk) {
        this.atk = atk;
        atkText.text = atk.ToString();
    }
}
