/*
 * Drives an AI opponent car. Start rolls a random score and turns it into upgrade levels, and init
 * then derives speed, nitro and cooldown stats from the CarConfig entry. Each frame the car picks
 * a steering target, adjusts its speed and counts down nitro timers, and FixedUpdate writes the
 * Rigidbody velocity. Repeating invokes change lanes at random and start nitro. In a collision,
 * the car behind decides which car is slowed.
 */
using UnityEngine;
using System.Collections;

public class PlayerAI : MonoBehaviour
{

    public int carIndex = 0;
    public int playerScore = 0;
    /// <summary>
    /// Written from outside; RankRrfresh turns a change of rank into a speed bonus.
    /// </summary>
    public int rank = 0;

    private int tempRank = 0;
    private float currentSpeed = 0;
    private float minSpeed;

    private float limitSpeed;
    /// <summary>
    /// Bonus added to both the cruising cap and the nitro cap.
    /// </summary>
    private float alwaysSpeed;
    private float n2oSpeed;
    private float deceleration;
    private float acceleration;

    private CarProperty carModel;

    public GameObject boom;
	private Vector3 currentPostion;
	/// <summary>
	/// Only read here: isFront false starts a dodge, and isLeft and isRight limit which way the car
	/// may steer.
	/// </summary>
	public bool isLeft = true;
	public bool isRight = true;
	public bool isFront = true;
	private Vector3 moveAfterPostion;
	public bool isGameOver = false;
	private GameObject carCollision;
	private GameObject normalFire;
	private GameObject n2pFire;
	private GameObject n2pSpeedUp;
	private Animator anim;
	/// <summary>
	/// Together with isTurn this latches a dodge, so the direction is chosen once and random lane
	/// changes pause until the dodge ends.
	/// </summary>
	private bool isCompleted = true;
	private bool isTurn = false;
	private float leftAndRight = 0;
	private bool isTouch = false;
	private bool isN2o = false;
	
	private float n2oDurtion;
	/// <summary>
	/// Nitro time left; n2oCDTempValue is the cooldown left and must fall below zero before nitro
	/// can start again.
	/// </summary>
	private float tempValue = 0;
	private float n2oCD;
	private float n2oCDTempValue = 0;

	private float rotationSpeed = 0.1f;

	private int engineLevel;
	private int n2oLevel;
	private int tyreLevel;

	// Use this for initialization
	void init () {
		isGameOver = false;
		carModel = CarConfig.carPropertys[carIndex];
		// Example: maxSpeed 40, upGradeSpeed 2 and engineLevel 3 give limitSpeed 46; the nitro
		// cooldown instead shrinks as n2oLevel rises.
		limitSpeed = carModel.maxSpeed + engineLevel * carModel.upGradeSpeed;
		minSpeed = carModel.minSpeed;
		n2oSpeed = carModel.n2oSpeed + n2oLevel * carModel.upGradeN2oSpeed;
		acceleration = carModel.acceleration + engineLevel * carModel.upGradeAcceleration;
		deceleration = carModel.deceleration + tyreLevel * carModel.upGradedeceleration;
		
		n2oDurtion = carModel.n2oDuration + n2oLevel * carModel.upGradeN2oDuration;
		n2oCD = carModel.n2oCD - n2oLevel * carModel.upGradeN2oCDtime;
		n2oCDTempValue = n2oCD;
		
		// These child objects must exist, or the .gameObject access throws.
		carCollision = this.transform.FindChild ("CarCollision").gameObject;
		normalFire = this.transform.FindChild ("NomalFire").gameObject;
		n2pFire = this.transform.FindChild ("SuperFire").gameObject;
		n2pSpeedUp = this.transform.FindChild ("SpeedUp").gameObject;
		anim = GetComponent<Animator> ();
		
		tempRank = rank;
	}
	void Start () {
		playerScore = Random.Range(0,800);
		InitCarInit ();
		init ();
		// Lane choices run every 0.5 s and touch and nitro rolls every 2 s, both starting after 4
		// s.
		InvokeRepeating ("RandomLeftAndRight", 4, 0.5f);
		InvokeRepeating ("ChangeTouchStatus", 4, 2);
	}
	
	// Update is called once per frame
	void Update () {
		currentPostion = this.transform.position;
		CheckLeftOrRight ();
		GetInput ();
		DirectionControl (leftAndRight);
		N2oCheck ();
	}

	public void RankRrfresh(){
		// Acts only when the rank has changed. Rank 2 adds 5–15% of limitSpeed, rank 3 adds 15–30%
		// and rank 4 adds 30–50%; other ranks keep the old bonus. Example: limitSpeed 40 at rank 3
		// with 0.2 gives alwaysSpeed 8 and a cap of 48.
		if (this.rank == tempRank) {
			return;
		}
		tempRank = rank;
		switch (rank) {
		case 1:
			SpeedUp(0);
			break;
		case 2:
			SpeedUp(Random.Range(0.05f,0.15f));
			break;
		case 3:
			SpeedUp(Random.Range(0.15f,0.3f));
			break;
		case 4:
			SpeedUp(Random.Range(0.3f,0.5f));
			break;
		}
	}

	public bool GetN2oStatus(){
		return isN2o;
	}

	private void SpeedUp(float value){
		alwaysSpeed = limitSpeed * value;
	}

	private void N2oCheck(){
		if (isN2o) {
			tempValue -= Time.deltaTime;
			if(tempValue <= 0){
				tempValue = 0;
				StopN2o ();
			}
		}else{
			// The cooldown only runs while nitro is off, and it keeps going below zero.
			n2oCDTempValue -= Time.deltaTime;
		}
	}

	private void InitCarInit(){
		// Integer Random.Range excludes its maximum: a score of 200–399 gives engine 0–2 and nitro
		// and tyre 0–1; 400–599 gives engine 1–4 and nitro and tyre 1–2; 600 or more gives engine
		// 2–5, nitro 2–3 and tyre 1–3.
		if (playerScore < 200) {
			engineLevel = n2oLevel = tyreLevel = 0;
		}else if(playerScore >= 200 && playerScore < 400){
			engineLevel = Random.Range(0,3);
			n2oLevel = Random.Range(0,2);
			tyreLevel = Random.Range(0,2);
		}else if(playerScore >= 400 && playerScore < 600){
			engineLevel = Random.Range(1,5);
			n2oLevel = Random.Range(1,3);
			tyreLevel = Random.Range(1,3);
		}else{
			engineLevel = Random.Range(2,6);
			n2oLevel = Random.Range(2,4);
			tyreLevel = Random.Range(1,4);
		}
	}

	private void RandomLeftAndRight(){
		// Near an edge (x beyond ±3) the car never steers outward, and beyond ±3.2 it is pushed
		// back inward. In the middle it picks -1, 0 or 1 when both sides are allowed; if neither
		// side is allowed, the previous direction stays.
		if (!isTurn) {
			if(currentPostion.x < -3){
				if(currentPostion.x < -3.2f){
					leftAndRight = 1;
				}else if(isTouch){
					leftAndRight = 0;
				}else if(isRight){
					// Random.Range(0,2) yields 0 or 1, and Random.Range(-1,1) below yields -1 or
					// 0.
					leftAndRight = Random.Range(0,2);
				}else{
					leftAndRight = 0;
				}
			}else if(currentPostion.x > 3){
				if(currentPostion.x > 3.2f){
					leftAndRight = -1;
				}else if(isTouch){
					leftAndRight = 0;
				}else if(isLeft){
					leftAndRight = Random.Range(-1,1);
				}else{
					leftAndRight = 0;
				}
			}else{
				if(isTouch){
					leftAndRight = 0;
				}else if(isLeft && isRight){
					leftAndRight = Random.Range(-1,2);
				}else if (isLeft && !isRight) {
					leftAndRight = -1;	
				}else if(!isLeft && isRight){
					leftAndRight = 1;
				}
			}
		}
	}

	private void CheckLeftOrRight(){
		if (!isFront) {
			isTurn = true;
			if(isCompleted){
				moveAfterPostion = currentPostion;
				if(isLeft && isRight){
					// colliderX of 1 or more steers -1, -1 or less steers 1, and anything between
					// picks at random.
					if(AIFrontTigger.colliderX >= 1){
						leftAndRight = -1;
					}else if(AIFrontTigger.colliderX <= -1){
						leftAndRight = 1;
					}else{
						leftAndRight = Random.Range(-1,2);
					}
				}else if (isLeft && !isRight) {
					leftAndRight = -1;	
				}else if(!isLeft && isRight){
					leftAndRight = 1;
				}
				isCompleted = false;
			}
		}else{
			// Once the front is clear, the dodge ends after the car has moved more than 1.5 units
			// from where it began.
			if(!isCompleted && Vector3.Distance(moveAfterPostion,currentPostion) > 1.5f){
				isCompleted = true;
				isTurn = false;
			}
		}
	}

	private void ChangeTouchStatus(){
		// The roll gives 0–10, so 8 of 11 outcomes set isTouch, which holds the car straight.
		// Nitro then starts after 0 to 4 s, but only once the cooldown has run out.
		int randomNum = Random.Range (0, 11);
		if (randomNum < 8) {
			isTouch = true;

			if (!isGameOver && !isN2o && n2oCDTempValue < 0) {
				Invoke("StartN2o",Random.Range(0,5));
			}

		}else {
			isTouch = false;
		}
	}
	
	public void CarCollider(){
		// Example: speed 30 drops to 15, or to 20 if minSpeed is 20.
		currentSpeed = currentSpeed / 2;
		if(currentSpeed < minSpeed){
			currentSpeed = minSpeed;
		}
		StartCoroutine (CarColliderParticle ());
		
	}
	
	IEnumerator CarColliderParticle(){
		carCollision.SetActive (true);
		yield return new WaitForSeconds (0.6f);
		carCollision.SetActive (false);
	}

	void GetInput(){
		SpeedControl ();
	}

	void FixedUpdate(){
		if (Time.timeScale != 0) {
			MotoDriveManage();
		}
	}

	private void MotoDriveManage(){
		// Sideways drift is steering times speed, clamped to ±3. Example: 0.1 at speed 40 gives 4,
		// which is clamped to 3.
		float tempX = rotationSpeed * currentSpeed;
		if (tempX > 3) {
			tempX = 3;	
		}else if(tempX < -3){
			tempX = -3;
		}
		transform.GetComponent<Rigidbody> ().velocity = new Vector3 (tempX , 0, currentSpeed);
		
		transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (rotationSpeed / 4, 1, 0, -rotationSpeed/2.5f), Time.deltaTime*currentSpeed/4);

	}
	
	//This funciton can reduce the turning rate when player is moving very fast.
	private void DirectionControl(float steer){

		// leftAndRight is -1, 0 or 1, so the target becomes -0.1, 0 or 0.1, and rotationSpeed
		// eases toward it.
		if(steer != 0){
			if (steer < -0.1f) {
				steer = -0.1f;
			}else if(steer > 0.1f){
				steer = 0.1f;
			}
		}
		rotationSpeed = Mathf.Lerp (rotationSpeed, steer, Time.deltaTime * 10f);
	}
	/********Control speed and translation*************/
	private void SpeedControl(){
		if (!isGameOver) {
			if (isN2o) {
				if(normalFire.activeInHierarchy){
					normalFire.SetActive(false);
				}
				if(currentSpeed < n2oSpeed + alwaysSpeed){
					currentSpeed += acceleration * Time.deltaTime * 4;
				}else{
					currentSpeed = n2oSpeed+ alwaysSpeed;
				}
			}else{
				if(!normalFire.activeInHierarchy){
					normalFire.SetActive(true);
				}
				if (currentSpeed != limitSpeed + alwaysSpeed) {
					
					// Acceleration tapers with progress from minSpeed to the cap. Example with
					// minSpeed 10 and cap 50: speed 18 gets 4x, 28 gets 1.5x, 38 gets 0.5x and 45
					// gets 0.2x.
					if (currentSpeed - minSpeed <= (limitSpeed + alwaysSpeed - minSpeed) / 4) {
						currentSpeed += acceleration * Time.deltaTime * 4;
					} else if (currentSpeed - minSpeed <= (limitSpeed + alwaysSpeed - minSpeed) / 2) {
						currentSpeed += acceleration * Time.deltaTime * 1.5f;
					} else if (currentSpeed - minSpeed <= (limitSpeed + +alwaysSpeed - minSpeed) *3/ 4) {
						currentSpeed += acceleration * Time.deltaTime * 0.5f;
					} else {
						currentSpeed += acceleration * Time.deltaTime * 0.2f;
					}
					
					// After nitro the speed is above the cap, so the car brakes at three times
					// deceleration until it is within 0.5, then snaps to the cap.
					if (currentSpeed > limitSpeed + alwaysSpeed) {
						if (currentSpeed - (limitSpeed + alwaysSpeed) > 0.5f) {
							currentSpeed -= deceleration * Time.deltaTime * 3;
						}
						else {
							currentSpeed = limitSpeed + alwaysSpeed;
						}
					}
				}
			}
		} else if (currentSpeed != 0) {
			if(normalFire.activeInHierarchy){
				normalFire.SetActive(false);
			}
			currentSpeed -= deceleration * Time.deltaTime * 10;
			
			if (currentSpeed < 0) {
				currentSpeed = 0;
			}
		}
	}

	private void StartN2o(){
		// The animation starts at once, but isN2o becomes true only a second later; the full
		// duration counts from then, because N2oCheck runs the timer only while nitro is on.
		anim.SetBool ("IsN2o", true);
		tempValue = n2oDurtion;
		Invoke ("PlayReverN2o", 1);
	}

	private void PlayReverN2o(){
		isN2o = true;
		n2pFire.SetActive (true);
		n2pSpeedUp.SetActive (true);
	}
	private void StopN2o(){
		anim.SetBool ("IsN2o", false);
		Invoke ("StopN2oAnim", 1);
	}

	private void StopN2oAnim(){
		isN2o = false;
		n2oCDTempValue = n2oCD;
		// Restores this car's body collider, which a nitro ram may have turned into a trigger.
		this.transform.FindChild ("Body").GetComponent<BoxCollider> ().isTrigger = false;
		n2pFire.SetActive (false);
		n2pSpeedUp.SetActive (false);
	}

	//碰撞到其他玩家
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag.Equals ("PlayerAI")) {
			// The car behind is the rammer. With nitro, its body becomes a trigger so it passes
			// through; the car in front is slowed unless it also has nitro, and an explosion
			// spawns 3 units ahead of the rammer at y -1. Without nitro, the rammer itself is
			// slowed.
			if (col.transform.position.z < transform.position.z) {
				if(col.gameObject.GetComponent<PlayerAI>().GetN2oStatus()){

					col.transform.FindChild("Body").GetComponent<BoxCollider>().isTrigger = true;
					if(!this.gameObject.GetComponent<PlayerAI>().GetN2oStatus()){
						this.gameObject.GetComponent<PlayerAI>().CarCollider();
						Instantiate(boom, new Vector3(col.transform.position.x,-1f,col.transform.position.z + 3), Quaternion.Euler(Vector3.zero));
					}
				}else{
					col.gameObject.GetComponent<PlayerAI>().CarCollider();
				}
				
			} else {
				if(this.gameObject.GetComponent<PlayerAI>().GetN2oStatus()){
					this.transform.FindChild("Body").GetComponent<BoxCollider>().isTrigger = true;
					if(!col.gameObject.GetComponent<PlayerAI>().GetN2oStatus()){
						col.gameObject.GetComponent<PlayerAI>().CarCollider();
						Instantiate(boom, new Vector3(transform.position.x,-1f,transform.position.z + 3), Quaternion.Euler(Vector3.zero));
					}
				}else{
					this.gameObject.GetComponent<PlayerAI>().CarCollider();
				}
			}
		}else if(col.gameObject.tag.Equals("Player")){
			// The same rule applies against the player car, with GlobalVariable.isN2o as the
			// player's nitro and CarControl.CarCollider to slow it.
			if(col.transform.position.z < transform.position.z){
				if(GlobalVariable.isN2o){
					
					col.transform.FindChild("Body").GetComponent<BoxCollider>().isTrigger = true;
					if(!this.gameObject.GetComponent<PlayerAI>().GetN2oStatus()){
						this.gameObject.GetComponent<PlayerAI>().CarCollider();
						Instantiate(boom, new Vector3(col.transform.position.x,-1f,col.transform.position.z + 3), Quaternion.Euler(Vector3.zero));
					}
				}else{
					col.gameObject.GetComponent<CarControl>().CarCollider();
				}
			}else{
				if(this.gameObject.GetComponent<PlayerAI>().GetN2oStatus()){
					this.transform.FindChild("Body").GetComponent<BoxCollider>().isTrigger = true;
					if(!GlobalVariable.isN2o){
						col.gameObject.GetComponent<CarControl>().CarCollider();
						Instantiate(boom, new Vector3(transform.position.x,-1f,transform.position.z + 3), Quaternion.Euler(Vector3.zero));
					}
				}else{
					this.gameObject.GetComponent<PlayerAI>().CarCollider();
				}
			}
		}
	}
}
