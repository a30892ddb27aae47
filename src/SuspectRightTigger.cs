using UnityEngine;

/// <summary>
/// 通缉犯车辆右侧的探测框: isRight is false while an obstacle car is inside the box, true when
/// the way is free (SuspectAI turns only into a free side).
/// </summary>
public class SuspectRightTigger : MonoBehaviour {

	public static bool isRight = true;

	//新的车辆从无障碍开始
	void OnEnable() {
		isRight = true;
	}

	void OnTriggerEnter(Collider col) {
		if(col.tag == "ObstacleCar") {
			isRight = false;
		}
	}

	void OnTriggerStay(Collider col) {
		if(col.tag == "ObstacleCar") {
			isRight = false;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.tag == "ObstacleCar") {
			isRight = true;
		}
	}
}
