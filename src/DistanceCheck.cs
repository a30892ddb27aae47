using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 联机模式名次与终点: ranks the player and the three AI cars each frame (cars past the finish in
/// the order they crossed it, then the rest by z), and ends the match when the player crosses the
/// finish.
/// </summary>
public class DistanceCheck : MonoBehaviour {

	public Transform finish;				//终点, 没有时在finishDistance处创建
	public float finishDistance = 3000f;	//终点的z坐标

	private Transform player;
	private CarControl playerCar;
	private Transform[] cars = new Transform[4];				//0为玩家, 1-3为AI
	private PlayerAI[] ais = new PlayerAI[4];
	private MultiplayerModel[] models = new MultiplayerModel[4];
	private List<Transform> finished = new List<Transform>();	//到达终点的顺序
	private int playerRank;
	private bool isRun;

	/// <summary>
	/// The three AI cars, made from GlobalVariable.playerAI1, playerAI2 and playerAI3.
	/// </summary>
	public void SetTransform(Transform ai1, Transform ai2, Transform ai3) {
		cars[1] = ai1;
		cars[2] = ai2;
		cars[3] = ai3;
		for (int i = 1; i < 4; i++) {
			ais[i] = cars[i].GetComponent<PlayerAI>();
		}
	}

	public void Init() {
		if (finish == null) {
			finish = new GameObject("Finish").transform;
			finish.position = new Vector3(0, 0, finishDistance);
		}
		models[0] = GlobalVariable.playerAI;
		models[1] = GlobalVariable.playerAI1;
		models[2] = GlobalVariable.playerAI2;
		models[3] = GlobalVariable.playerAI3;
		finished.Clear();
		playerRank = 0;
		GlobalVariable.isMatchOver = false;
		isRun = true;
	}

	/// <summary>
	/// false: the player's car; true: the finish.
	/// </summary>
	public Transform GetFinishTransform(bool isFinish) {
		return isFinish ? finish : player;
	}

	void Update() {
		// 倒计时或暂停时不排名
		if (!isRun || Time.timeScale == 0) {
			return;
		}
		// 玩家车辆由CarManger创建; 比赛开始后通知距离界面(此时界面的Start都已执行)
		if (player == null) {
			GameObject obj = GameObject.FindGameObjectWithTag("Player");
			if (obj == null) {
				return;
			}
			player = obj.transform;
			playerCar = obj.GetComponent<CarControl>();
			cars[0] = player;
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("multiplayer_distance_finish"), this);
		}
		if (GlobalVariable.isCrash) {
			return;
		}

		List<Transform> order = new List<Transform>();
		foreach (Transform car in cars) {
			if (!finished.Contains(car)) {
				order.Add(car);
			}
		}
		order.Sort((a, b) => b.position.z.CompareTo(a.position.z));
		foreach (Transform car in order) {
			if (car.position.z >= finish.position.z) {
				finished.Add(car);
				PlayerAI ai = ais[System.Array.IndexOf(cars, car)];
				if (ai != null) {
					ai.isGameOver = true;
				}
			}
		}
		order.RemoveAll(car => finished.Contains(car));
		order.InsertRange(0, finished);

		for (int i = 1; i < 4; i++) {
			ais[i].rank = order.IndexOf(cars[i]) + 1;
			ais[i].RankRrfresh();
		}
		playerCar.rank = order.IndexOf(player) + 1;
		playerCar.RankRrfresh();
		if (playerCar.rank != playerRank) {
			playerRank = playerCar.rank;
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("multiplayer_rank_change", playerRank), this);
		}

		if (finished.Contains(player)) {
			MatchOver(order);
		}
	}

	/// <summary>
	/// 比赛结束: the player stops, and playerAIArray is put in finishing order for the result rows
	/// (index 3 is first place, index 0 last).
	/// </summary>
	private void MatchOver(List<Transform> order) {
		isRun = false;
		for (int i = 0; i < 4; i++) {
			MultiplayerModel model = models[System.Array.IndexOf(cars, order[i])];
			model.rank = i + 1;
			GlobalVariable.playerAIArray[3 - i] = model;
		}
		GlobalVariable.gameoverValue = 3;
		GlobalVariable.isCrash = true;
		GlobalVariable.isMatchOver = true;
	}
}
