/*
 * Sets a TextMeshPro label's text; Anim_Run hides the whole object.
 */
using TMPro;
using UnityEngine;

public class AddJumpCtrl : MonoBehaviour {
	public TextMeshPro addJumpText;

    public void Set(string value) {
        addJumpText.text = value;
    }

    public void Anim_Run() {
        gameObject.SetActive(false);
    }
}
