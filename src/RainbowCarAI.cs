using UnityEngine;

public class RainbowCarAI : MonoBehaviour {
	private float normalSpeed;							//车辆正常速度
	private float maxSpeed;								//车辆最大速度
	
	// Use this for initialization
	void Start () {
		// Speed comes from the selected car's base max speed plus one upgrade step per engine
		// level, so this car always drives at half the player's upgraded top speed.
		maxSpeed = CarConfig.carPropertys[GlobalVariable.carIndex].maxSpeed + GlobalVariable.currentCarModel.engineLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeSpeed;
		normalSpeed = maxSpeed * 0.5f;
		
		MotoDriveManage();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate() {
		//AI车辆与玩家距离超过-10米时，销毁AI车辆
		if(transform.position.z - CarControl.currentPostion.z < -10) {
			// The car is removed once it falls more than 10 units behind the player on z.
			Destroy(gameObject);
		}
	}
	
	//统一操作AI车辆行驶
	void MotoDriveManage () {
		// Velocity is set once at start and never set again here, so physics alone keeps the car
		// moving.
		transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, normalSpeed);
	}
}
