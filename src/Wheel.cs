using UnityEngine;

public class Wheel : MonoBehaviour {
	// Use this for initialization

	void Update () {
		// Wheel spin is proportional to the player's current speed; the factor 200 is a visual
		// scale.
		transform.Rotate(new Vector3((float)-CarControl.currentSpeed * Time.deltaTime * 200f, 0f, 0f));
	}
}
