using UnityEngine;

/// <summary>
/// 通缉犯车辆前方的探测框: isFront is false while an obstacle car is inside the box (SuspectAI then
/// changes lane), true when the way ahead is free.
/// </summary>
public class SuspectFrontTigger : MonoBehaviour {

	public static bool isFront = true;

	//新的车辆从无障碍开始
	void OnEnable() {
		isFront = true;
	}

	void OnTriggerEnter(Collider col) {
		if(col.tag == "ObstacleCar") {
			isFront = false;
		}
	}

	void OnTriggerStay(Collider col) {
		if(col.tag == "ObstacleCar") {
			isFront = false;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.tag == "ObstacleCar") {
			isFront = true;
		}
	}
}
