using UnityEngine;

/// <summary>
/// 超车检测: a trigger box across the road at the middle of the player's car. An obstacle car that
/// reaches it has been overtaken, so it sends score_anim (target the car's transform, params the
/// score text). A car that hit the car's body first turned into a trigger and does not count.
/// </summary>
public class OverTakeTigger : MonoBehaviour {
	public int score = 10;		//每次超车得分

	void OnTriggerEnter(Collider col) {
		if(col.tag == "ObstacleCar" && !col.isTrigger && !GlobalVariable.isCrash) {
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("score_anim", "+" + score), col.transform);
		}
	}
}
