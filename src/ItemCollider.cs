using UnityEngine;

/// <summary>
/// 道具: the pickups that ItemsManger places (and the rainbow car). When the player's car touches
/// one it sends its event (oil, hp box, gold or time), then it is gone.
/// </summary>
public class ItemCollider : MonoBehaviour {
	public string item = "SmallOil";		//SmallOil, BigOil, HpBox, Gold, Time

	void OnTriggerEnter(Collider col) {
		if(!col.gameObject.CompareTag("Player")) {
			return;
		}
		switch(item) {
		case "SmallOil":
			// OilProgressUI and HpProgressUI compare with the literal "Small" by reference.
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "HealthAndOil"), this);
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("oil_change", "Small"), this);
			break;
		case "BigOil":
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "HealthAndOil"), this);
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("oil_change", "Big"), this);
			break;
		case "HpBox":
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "HealthAndOil"), this);
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("recovery_hp", "Small"), this);
			break;
		case "Gold":
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("item_gold_add", null), this);
			break;
		case "Time":
			// TimeUI adds 15 seconds.
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Time"), this);
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("time_recovery", null), this);
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", "15"), "Time");
			break;
		}
		Destroy(gameObject);
	}
}
