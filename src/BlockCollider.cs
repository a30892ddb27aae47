/*
 * Handles collisions between a road block and a car. A hit by the player plays a collision sound,
 * turns this block's collider into a trigger, shakes the camera, notifies CarControl and sends a
 * reduction_hp event tagged SmallBlock or BigBlock according to isBig. A hit by an AI car makes
 * the block a trigger and notifies PlayerAI. Only the AI branch schedules StatusReset, which makes
 * the block solid again one second later.
 */
using UnityEngine;
using ThinksquirrelSoftware.Utilities;

public class BlockCollider : MonoBehaviour {
	public bool isBig = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.CompareTag("Player")) {
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Collision"), this);
			// Making the block a trigger stops further physics contacts with it, so one hit raises
			// these events only once.
			gameObject.GetComponent<BoxCollider>().isTrigger = true;

			Vector3 scale = new Vector3(1f, 0.2f, 1f);
			CameraShake.Shake(5, Vector3.one, scale, 0.25f, 50.0f, 0.2f, 1f, false);

			col.gameObject.GetComponent<CarControl>().CarCollider();

			if(!isBig) {
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("reduction_hp", "SmallBlock"), this);
			} else {
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("reduction_hp", "BigBlock"), this);
			}
		} else if(col.gameObject.CompareTag("PlayerAI")) {
			gameObject.GetComponent<BoxCollider>().isTrigger = true;
			col.gameObject.GetComponent<PlayerAI>().CarCollider();

			// Invoke finds the method by its name string, so renaming StatusReset silently breaks
			// the reset.
			Invoke("StatusReset", 1f);
		}
	}

	void StatusReset() {
		gameObject.GetComponent<BoxCollider>().isTrigger = false;
	}
}
