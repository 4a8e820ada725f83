/*
 * Holds a GameObject and its Transform together as plain references.
 */
using UnityEngine;

public class FloorCtrl {
    public GameObject go;
	public Transform trans;
}
