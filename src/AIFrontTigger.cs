using UnityEngine;

/// <summary>
/// 联机AI车辆的探测框: a trigger box child of a PlayerAI car. side "Front" (the default), "Left" or
/// "Right" says which way it looks; while an obstacle (an obstacle car or a road block) is inside,
/// the car's isFront, isLeft or isRight is false. The front box also keeps the obstacle's x in
/// colliderX, so the car turns away from it.
/// </summary>
public class AIFrontTigger : MonoBehaviour {

	public static float colliderX = 0;		//前方障碍的x坐标, 0为无障碍
	public string side = "Front";			//Front, Left, Right

	private PlayerAI ai;
	private bool isBlock = false;
	private float blockTime;				//最后一次检测到障碍的时间

	void Start() {
		ai = transform.parent.GetComponent<PlayerAI>();
	}

	void Update() {
		// 障碍被销毁时没有OnTriggerExit, 0.2秒未检测到即视为无障碍
		if (isBlock && Time.time - blockTime > 0.2f) {
			SetFree(true, 0);
		}
	}

	void OnTriggerEnter(Collider col) {
		Block(col);
	}

	void OnTriggerStay(Collider col) {
		Block(col);
	}

	void OnTriggerExit(Collider col) {
		if (IsObstacle(col)) {
			SetFree(true, 0);
		}
	}

	private bool IsObstacle(Collider col) {
		return col.tag == "ObstacleCar" || col.GetComponent<BlockCollider>() != null;
	}

	private void Block(Collider col) {
		if (IsObstacle(col)) {
			blockTime = Time.time;
			SetFree(false, col.transform.position.x);
		}
	}

	private void SetFree(bool isFree, float x) {
		isBlock = !isFree;
		if (ai == null) {
			return;
		}
		switch (side) {
		case "Left":
			ai.isLeft = isFree;
			break;
		case "Right":
			ai.isRight = isFree;
			break;
		default:
			ai.isFront = isFree;
			colliderX = x;
			break;
		}
	}
}
