/*
 * Moves this object each frame toward the world point under a screen-space target, at five units
 * per second. On arrival it adds one finish through GameController, deactivates itself and plays a
 * sound. Set assigns the target and activates the object, so it must run before Update first reads
 * mTarget.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishRunCtrl : MonoBehaviour {
	public Transform trans;

    private Transform mTarget;
	private const float Speed = 5f;

    private void Start() {
        trans = GetComponent<Transform>();
    }

	private void Update() {
        Vector3 targetPos = Camera.main.ScreenToWorldPoint(mTarget.position + new Vector3(0, 0, 10));

        if (trans.position != targetPos) {
            trans.position = Vector3.MoveTowards(trans.position, targetPos, Time.deltaTime * Speed);
        }
        else {
            GameController.instance.AddFinish(1, true);
            gameObject.SetActive(false);
            K_AudioManager.Play(K_AudioType.Get100End);
        }
    }

    public void Set(Transform target) {
        mTarget = target;
        gameObject.SetActive(true);
    }
}
