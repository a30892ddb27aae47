/*
 * Reacts when the player runs into an obstacle car. It stops the obstacle's ObstacleCarAI, makes
 * its collider a trigger, notifies CarControl, shakes the camera and sends reduction_hp tagged
 * "Car". No code here turns the collider solid again.
 */
using UnityEngine;
using ThinksquirrelSoftware.Utilities;

public class ObstacleCarCollider : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.CompareTag("Player")) {
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Collision"), this);

			// Speed is set to zero before Run is called, so Run starts with the car stopped.
			gameObject.GetComponent<ObstacleCarAI>().speed = 0f;
			gameObject.GetComponent<ObstacleCarAI>().Run();
			gameObject.GetComponent<BoxCollider>().isTrigger = true;
			col.gameObject.GetComponent<CarControl>().CarCollider();

			Vector3 scale = new Vector3(1f, 0.2f, 1f);
			CameraShake.Shake(5, Vector3.one, scale, 0.25f, 50.0f, 0.2f, 1f, false);
			
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("reduction_hp", "Car"), this);
		}
	}
}
