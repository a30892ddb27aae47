using UnityEngine;

/// <summary>
/// 通缉犯车辆左侧的探测框: isLeft is false while an obstacle car is inside the box, true when
/// the way is free (SuspectAI turns only into a free side).
/// </summary>
public class SuspectLeftTigger : MonoBehaviour {

	public static bool isLeft = true;

	//新的车辆从无障碍开始
	void OnEnable() {
		isLeft = true;
	}

	void OnTriggerEnter(Collider col) {
		if(col.tag == "ObstacleCar") {
			isLeft = false;
		}
	}

	void OnTriggerStay(Collider col) {
		if(col.tag == "ObstacleCar") {
			isLeft = false;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.tag == "ObstacleCar") {
			isLeft = true;
		}
	}
}
