/*
 * Wraps a pooled Hp pickup's transform, keeping the jump bonus it grants and showing that number
 * on its child label.
 */
using TMPro;
using UnityEngine;

public class HpCtrl
{
    private Transform trans;
    private TextMeshPro addHpText;

    public HpCtrl(Transform trans)
    {
        this.trans = trans;
        addHpText = trans.GetComponentInChildren<TextMeshPro>();
    }

    public int addHp { get; private set; }

    public void Set(int addHp)
    {
        this.addHp = addHp;
        addHpText.text = addHp.ToString();
    }
}
