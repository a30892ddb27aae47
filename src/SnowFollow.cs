/*
 * Keeps this object at the player's z every frame, pinned to x and y 0.
 */
using UnityEngine;

public class SnowFollow : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
		transform.position = new Vector3(0, 0, CarControl.currentPostion .z);
	}
}
