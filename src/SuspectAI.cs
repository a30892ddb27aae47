/*
 * Drives a suspect car chased by the player. Init gives it a random cruise speed, a random lane
 * from 1 to 4 and 100 HP. Update boosts it for 6 seconds when it falls more than 10 units behind
 * the player. FixedUpdate applies velocity, counts down the boost, reads the static lane sensors,
 * and steps a lane change until x reaches the next lane value, then snaps to it. Player contact in
 * OnTriggerEnter deals damage, which either triggers a boost or explodes the car.
 */
using UnityEngine;

public class SuspectAI : MonoBehaviour {	
	private bool isTurn = false;						//是否正在转弯
	private int turnDirection;							//转弯方向
	/// <summary>
	/// Lane number from 1 to 4. Lane n uses carStandardPostionX[n - 1]; for example, lane 2 is x =
	/// -1.
	/// </summary>
	private int roadway;								//当位置
	
	private bool startToRestore = false;				//是否已经转动角度，开始回复角度
	private bool turnCompleted = false;					//是否早弯已完成赛终点状态
	
	private float normalSpeed;							//车辆正常速度
	private float maxSpeed;								//车辆最大速度
	
	private Vector3 currentPostion;						//车辆当前位置
	
	private float rotationSpeed = 0.1f;
	private float rotateOffset = 3f;					//转弯时每偏移步长
	private float turnLightShift = 0;					//转弯灯偏移位置
	private float turnLightShiftDelay = 0.2f;			//转弯灯偏移延时
	/// <summary>
	/// CheckLeftOrRight compares x with exact equality to these same literals. The turn logic snaps
	/// x to these entries, so both places must stay in step.
	/// </summary>
	private float[] carStandardPostionX = {-2.9f, -1, 0.8f, 2.8f};			//车辆标准位置
	private GameObject n2o;								//加速火焰
	private GameObject collision;						//碰撞火花
	
	private bool isN2o = false;							//是否氮气加速中
	private float n2oTime = 0f;							//N2o时间
	
	private int hpValue;								//hp
	private int hpMax;									//hp max

	private bool isCrash;								//是否在播放爆炸
	public GameObject boom;								//爆炸
	
	//Use this for initialization
	public void Init() {
		// Upgraded top speed is the base plus engineLevel times upGradeSpeed. For example, with a
		// base of 20, level 2 and an upgrade of 1.5, the result is 23, and cruise speed lands
		// between 11.5 and 17.25.
		maxSpeed = CarConfig.carPropertys[GlobalVariable.carIndex].maxSpeed + GlobalVariable.currentCarModel.engineLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeSpeed;
		normalSpeed = maxSpeed * Random.Range(0.5f, 0.75f);
		
		n2o = transform.FindChild("SuperFire").gameObject;
		collision = transform.FindChild("CarCollision").gameObject;
		// The integer Random.Range excludes the maximum, so this gives lanes 1 to 4.
		roadway = Random.Range(1, 5);

		hpMax = 100;
		hpValue = hpMax;

		isCrash = false;
	}

	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {
		// After a crash only Update stops. FixedUpdate keeps driving the wreck at the speed set
		// when it crashed.
		if(isCrash) return;

		currentPostion = transform.position;

		//AI车辆与玩家距离超过-10米时，播放氮气加速
		if(currentPostion.z - CarControl.currentPostion.z < -10 && !isN2o) {
            n2o.SetActive(true);
            normalSpeed = maxSpeed * 1.5f;
            n2oTime = 6;
			isN2o = true;
        }
	}	

	void FixedUpdate() {
		MotoDriveManage();

		//如果N2o时间到则关闭加速
		if(isN2o) {
        	// When the boost runs out, a fresh random cruise speed is drawn in the same 50% to 75%
        	// range.
        	n2oTime -= Time.deltaTime;
        	if(n2oTime < 0) {
        		n2oTime = 0;
				n2o.SetActive(false);
				normalSpeed = maxSpeed * Random.Range(0.5f, 0.75f);
				isN2o = false;
        	}
    	}

		CheckLeftOrRight();

		// turnCompleted keeps this block running after isTurn clears. Translation stops then,
		// while the Slerp keeps straightening the car.
		if(isTurn || turnCompleted) {
			turnLightShift += Time.deltaTime;
			// Direction 0 ends at the lane value below the current lane (the lane number falls).
			// Direction 1 ends at the lane value above it.
			if(turnDirection == 0) {
				if(!turnCompleted && !startToRestore) {
					// The yaw rate is rotateOffset times 2, or 6 degrees per second. The car moves
					// sideways at 6 units per second, so going from x = 0.8 to -1 takes about 0.3
					// seconds.
					transform.Rotate(0f, -rotateOffset * Time.deltaTime * 2f, 0f);
					transform.Translate(Vector3.right * Time.deltaTime * 6f);
				}
				
				if(startToRestore) {
					transform.rotation=Quaternion.Slerp(transform.rotation, new Quaternion(0f, 180f, 0f, 0f), Time.deltaTime);
				}
				
				if(roadway == 2) {
					if(transform.position.x <= carStandardPostionX[0]) {
						startToRestore = true;
					} 
					
					
					if(transform.position.x <= carStandardPostionX[0]) {
						turnCompleted = true;
						transform.position = new Vector3(carStandardPostionX[0], transform.position.y, transform.position.z);
						roadway = 1;
						isTurn = false;

					}
				} else if(roadway == 3) {
					if(transform.position.x <= carStandardPostionX[1]) {
						startToRestore = true;
					} 
					
					
					if(transform.position.x <= carStandardPostionX[1]) {
						turnCompleted = true;
						transform.position = new Vector3(carStandardPostionX[1], transform.position.y, transform.position.z);
						roadway = 2;
						isTurn = false;
					}
				} else if(roadway == 4) {
					if(transform.position.x <= carStandardPostionX[2]) {
						startToRestore = true;
					}
					
					
					if(transform.position.x <= carStandardPostionX[2]) {
						turnCompleted = true;
						transform.position = new Vector3(carStandardPostionX[2], transform.position.y, transform.position.z);
						roadway = 3;
						isTurn = false;
					}
				}
			} else if(turnDirection == 1) {
				if(!turnCompleted && !startToRestore) {
					transform.Rotate(0f, rotateOffset * Time.deltaTime * 2f, 0f);

					transform.Translate(Vector3.left * Time.deltaTime * 6f);
				}
				
				if(startToRestore) {
					transform.rotation=Quaternion.Slerp(transform.rotation, new Quaternion(0f, 180f, 0f, 0f), Time.deltaTime);
				}
				
				if(roadway == 1) {
					if(transform.position.x >= carStandardPostionX[1]) {
						startToRestore = true;
					}
					
					
					if(transform.position.x >= carStandardPostionX[1]) {
						turnCompleted = true;
						transform.position = new Vector3(carStandardPostionX[1], transform.position.y, transform.position.z);
						roadway = 2;
						isTurn = false;
					}
				} else if(roadway == 2) {
					if(transform.position.x >= carStandardPostionX[2]) {
						startToRestore = true;
					}
					
					if(transform.position.x >= carStandardPostionX[2]) {

						turnCompleted = true;
						transform.position = new Vector3(carStandardPostionX[2], transform.position.y, transform.position.z);
						roadway = 3;
						isTurn = false;
					}
				} else if(roadway == 3) {
					if(transform.position.x >= carStandardPostionX[3]) {
						startToRestore = true;
					}
					
					if(transform.position.x >= carStandardPostionX[3]) {

						turnCompleted = true;
						transform.position = new Vector3(carStandardPostionX[3], transform.position.y, transform.position.z);
						roadway = 4;
						isTurn = false;
					}
				}
			}
		}
	}
	
	//获取当前位置
	public Vector3 GetCurrentPostion() {
		// Returns the position cached in the last Update, not the live transform.
		return currentPostion;
	}
	
	//获取当前车道
	public int GetRoad() {
		return roadway;
	}
	
	//统一操作AI车辆行驶
	void MotoDriveManage() {
		float motoOffset = rotationSpeed * normalSpeed;
		if(motoOffset > 3) {
			motoOffset = 3;
		} else if(motoOffset < -3) {
			motoOffset = -3;
		}
		transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, normalSpeed);
	}

	void Explison() {
		
	}

	//判断车辆当前位置，左或右是否有车，决定是否转弯
	void CheckLeftOrRight() {
		// The sensor flags are static fields of their types, so every SuspectAI reads the same
		// shared values.
		if(!SuspectFrontTigger.isFront) {
			// From the outer lanes only one direction is checked: lane 4 can only turn left and
			// lane 1 can only turn right.
			if(currentPostion.x == 2.8f) {
				if(SuspectLeftTigger.isLeft) {
					turnDirection = 0;
					isTurn = true;
					startToRestore = false;
					turnCompleted = false;
					
					roadway = 4;
				} 
			} else if(currentPostion.x == 0.8f) {
				if(SuspectLeftTigger.isLeft && SuspectRightTigger.isRight) {
					// The integer Range(0, 2) gives 0 or 1 with equal odds.
					turnDirection = Random.Range(0, 2);
					isTurn = true;
				} else if(SuspectLeftTigger.isLeft && !SuspectRightTigger.isRight) {
					turnDirection = 0;
					isTurn = true;
				} else if(!SuspectLeftTigger.isLeft && SuspectRightTigger.isRight) {
					turnDirection = 1;
					isTurn = true;
				}
					
				// The restore flags are reset only for a new turn, so a car that stays in its lane
				// still straightens up.
				roadway = 3;
				if(isTurn) {
					startToRestore = false;
					turnCompleted = false;
				}
			} else if(currentPostion.x == -1) {
				if(SuspectLeftTigger.isLeft && SuspectRightTigger.isRight) {
					turnDirection = Random.Range(0, 2);
					isTurn = true;
				} else if(SuspectLeftTigger.isLeft && !SuspectRightTigger.isRight) {
					turnDirection = 0;
					isTurn = true;
				} else if(!SuspectLeftTigger.isLeft && SuspectRightTigger.isRight) {
					turnDirection = 1;
					isTurn = true;
				}
					
				roadway = 2;
				if(isTurn) {
					startToRestore = false;
					turnCompleted = false;
				}
			} else if(currentPostion.x == -2.9f) {
				if(SuspectRightTigger.isRight) {
					turnDirection = 1;
					isTurn = true;
					
					roadway = 1;
					startToRestore = false;
					turnCompleted = false;
				} 
			}
		} 
	}

	void OnTriggerEnter(Collider col) {
		if(col.tag == "Player" && this.gameObject.tag == "SuspectCar" && !isCrash) {
			int temp = 0;

			//GodSpeed
			if(GlobalVariable.isN2o) {
				// During player nitro one hit does the full hpMax. Otherwise damage is 15 to 35,
				// so 100 HP takes at least 3 hits (35 + 35 = 70) and at most 7 (6 × 15 = 90).
				temp = hpMax;
			} else {
				temp = Random.Range(15, 36);
			}
			
			hpValue -= temp;

			// A hit it survives makes the suspect flee with a 6-second boost, and the spark effect
			// is cleared after 1 second.
			if(hpValue > 0) {
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Collision"), this);

	            n2o.SetActive(true);
	            normalSpeed = maxSpeed * 1.5f;
	            n2oTime = 6;
				isN2o = true;
				collision.SetActive(true);
				Invoke("CancelCollision", 1f);
			} else {
				// The wreck keeps moving at the player's minimum speed.
				normalSpeed = CarControl.minSpeed;
				n2o.SetActive(false);
				// The boost of an earlier hit ends here too, or its end would give the wreck a cruise speed.
				isN2o = false;

				//播放爆炸效果并且销毁车辆
				Instantiate(boom, new Vector3(col.transform.position.x, -1f, col.transform.position.z + 3f), Quaternion.Euler(Vector3.zero));

				// Setting isCrash blocks further hits and stops Update.
				isCrash = true;

				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("suspect_destroy", null), this);
				// This dispatch passes the localized tip text as its second argument, where the
				// others pass this.
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", null), Localization.Get("GameplayTip_Subdued"));
				GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Boom"), this);
			}

			// Sent after both outcomes, it reports the damage dealt, not the HP left.
			GameEventHelper.dispatcher.dispatchEvent(new GameEvent("suspect_hp", temp.ToString()), this);
		}
	}

	//渐变关闭碰撞特效
	void CancelCollision() {
        collision.SetActive(false);
	}
}
