/*
 * Spawns the three AI opponents chosen in GlobalVariable at their starting X slots, then hands
 * their transforms to DistanceCheck before initialising it.
 */
using UnityEngine;

public class PlayerManger : MonoBehaviour {

	public GameObject[] aiCar;
	private GameObject playerA1;
	private GameObject playerA2;
	private GameObject playerA3;

	public DistanceCheck disatance;

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Init(){
		playerA1 = CreateCar (GlobalVariable.playerAI1.carIndex, 0);
		playerA2 = CreateCar (GlobalVariable.playerAI2.carIndex, 1);
		playerA3 = CreateCar (GlobalVariable.playerAI3.carIndex, 2);

		disatance.SetTransform (playerA1.transform, playerA2.transform, playerA3.transform);
		disatance.Init ();
	}

	private GameObject CreateCar(int index , int postionX){
		// carIndex is 1-based, so index 1 picks aiCar[0]; cars start at y and z 0 with the
		// prefab's rotation.
		return GameObject.Instantiate (aiCar [index - 1],new Vector3(GlobalVariable.multiplayerInitPostionX[postionX], 0, 0),aiCar[index-1].transform.rotation) as GameObject;
	}
}
