using UnityEngine;

/// <summary>
/// 超车检测: a trigger box across the road just behind the player's car. An obstacle car that
/// enters it has just been overtaken, so it sends score_anim (target the car's transform, params
/// the score text). A car hit in a crash turns into a trigger and no longer counts.
/// </summary>
public class OverTakeTigger : MonoBehaviour {
	public int score = 10;		//每次超车得分

	void OnTriggerEnter(Collider col) {
		if(col.tag == "ObstacleCar" && !col.isTrigger && !GlobalVariable.isCrash) {
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("score_anim", "+" + score), col.transform);
		}
	}
}
