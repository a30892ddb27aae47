/*
 * Handles the player scraping along a wall. The first contact frame plays a sound, notifies
 * CarControl, shakes the camera lightly and sends reduction_hp tagged "Wall", then clears isStay.
 * FixedUpdate restores isStay after 1 second, so continuous scraping costs one hit per second. All
 * contact is ignored while GlobalVariable.isCrash is set.
 */
using UnityEngine;
using ThinksquirrelSoftware.Utilities;

public class WallCarCollider : MonoBehaviour {
	private bool isStay = true;
	private float cdTime = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {
		if(!isStay) {
			cdTime -= Time.deltaTime;
			if(cdTime <= 0) {
				cdTime = 1.0f;
				isStay = true;
			}
		}
	}

	void OnCollisionStay(Collision col) {
		if(GlobalVariable.isCrash) {
			return;
		}

		if(col.gameObject.CompareTag("Player") && isStay) {
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Collision"), this);

			col.gameObject.GetComponent<CarControl>().CarCollider();
			Vector3 scale = new Vector3(1f, 0.1f, 1f);
			CameraShake.Shake(1, Vector3.one, scale, 0.25f, 50.0f, 0.2f, 1f, false);

			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("reduction_hp", "Wall"), this);

			isStay = false;
		}
	}
}
