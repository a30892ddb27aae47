/*
 * Spawns one rainbow car each time a create_rainbow_car event is dispatched, in a random lane 100
 * ahead of the player's z. The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class RainbowCarManger : MonoBehaviour {

	
	public GameObject rainbowCar;
	
	
	/**车辆坐标*/
	private float[] carStandardPostionX = new float[]{-2.9f, -1f, 0.8f, 2.8f};
	/**刷新距离*/
	private int refreshDistance = 100;
	
	
	void Awake(){
		GameEventHelper.dispatcher.addEventListener("create_rainbow_car", CreateCar);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		
	}
	
	void OnDestroy(){
		GameEventHelper.dispatcher.removeEventListener("create_rainbow_car", CreateCar);
	}
	
	
	private void CreateCar(GameEvent gameEvent){
		// Integer Random.Range excludes its maximum, so all four lane positions can be picked.
		Instantiate(rainbowCar, new Vector3(
					 carStandardPostionX[Random.Range(0, carStandardPostionX.Length)], 0, 
					 CarControl.currentPostion .z + refreshDistance), 
					 Quaternion.Euler(new Vector3(0f, -180f, 0f)));
	}
	

}
