/*
 * Spawns and recycles obstacle cars ahead of the player. The first spawn waits until the player's
 * z passes carDistanceForMoto. After that, cars come in batches sized by GetProduceCarCount, one
 * car per frame, and a new batch starts once the furthest car is less than half that distance
 * ahead. ProduceObstacles rolls each car's type, lane, colour, position, heading and turning, and
 * reuses a disabled pooled car or instantiates a prefab. The cars array and produceCarCount carry
 * state between frames; nothing spawns during a crash or in multiplayer.
 */
using UnityEngine;

public class ObstacleManger : MonoBehaviour {
	
	
	//车辆类型
	public Transform pika;
	public Transform fireTruck;
	public Transform suv;
	public Transform schoolBus;
	public Transform car1;
	public Transform car2;
	
	
	private Vector3 initPosition; //车辆初始位置
	private Quaternion initRoation; //车辆初始方向
	private Quaternion initReverRoation; //车辆初始反向
	private GameObject[] cars; //车辆
	private float[] carStandardPostionX = new float[]{-2.9f, -1f, 0.8f, 2.8f}; //车辆标准化X坐标
	private float[] carLength = new float[]{4f, 5f, 9f, 2.5f}; //车辆长度
	private float initCarY; //车辆初始化Y坐标
	private int initZCount; //初始化Z偏移
	/// <summary>
	/// Lead distance: new cars go at least this far ahead of the player's z, and a new batch starts
	/// when the furthest car is under half of it.
	/// </summary>
	private float carDistanceForMoto = 70; //在摩托车前生产车辆的距离
	private bool isFirstProduce; //是否是第一次生产
	private int produceCarCount; //预备生产的车辆数目
	
	
	/**
	 * 初始化
	 */
	void Start(){
		CarControl.currentPostion.z = 0;
		initPosition = new Vector3(0, initCarY, -50);
		initRoation = new Quaternion(0f, 180, 0f, 0f);
		initReverRoation = new Quaternion(0, 0 ,0, 0);
		produceCarCount = 0;
		isFirstProduce = true;
		cars = GameObject.FindGameObjectsWithTag("ObstacleCar");
	}
	
	
	/**
	 * 车辆控制
	 */
	void Update(){
		if(GlobalVariable.isCrash || GlobalVariable.currentModel == GameModel.Multiplayer){
			return;
		}else{
			//玩家车辆驶过产车距离后，首次产车
			if(isFirstProduce && CarControl.currentPostion.z > carDistanceForMoto){
				isFirstProduce = false;
				ProduceObstacles();
				return;
			}
			if(!isFirstProduce){
				if(this.produceCarCount != 0){
					ProduceObstacles();
				}else{
					GameObject maxZCar = GetObstaclesOfMaxZ();
					if(maxZCar == null){
						ProduceObstacles();
					}else{
						float carZ = maxZCar.transform.position.z;
						//车辆与玩家车的距离比一半小的时候
						if((carZ - CarControl.currentPostion.z) < carDistanceForMoto * 0.5F){
							ProduceObstacles();
						}
					}
				}
			}
		}
	}
	
	/**
	 * 产车
	 */
	private void ProduceObstacles(){

		//第一辆车
		bool isFirstCar = false;
		//判断是不是第一辆车
		if(this.produceCarCount == 0){
			isFirstCar = true;
			this.produceCarCount = GetProduceCarCount();
		}else{
			isFirstCar = false;
		}
		
		// Decremented before the car is built, so a batch of 3 leaves the count at 2, 1 and 0; at
		// 0 Update goes back to the distance check.
		this.produceCarCount--;
		Transform car = null;
		//1.确定出场的车辆
		ObstacleCarType carType = GetCarSize();
		//获取车辆
		car = GetCar(carType);
		
		//车辆AI
		ObstacleCarAI ai = car.GetComponent<ObstacleCarAI>();
		
		//2.确定速度
		ai.speed = GetObstacleSpeed();
		//3.确定出场道路
		ai.roadway = GetRoadway();
		//4.确定车辆颜色
		if(ai.carMaterColor != null && ai.carColor.Length > 0){
			ai.carMaterColor.materials[0].mainTexture = ai.carColor[Random.Range(0, ai.carColor.Length)];
		}
		
		car.position = GetCarPostion(ai, isFirstCar, carType);
		//判断双线模式
		if(GlobalVariable.currentModel == GameModel.DoubleLine){
			ai.isTurn = false;
			
			//左侧车道反向行驶
			if(ai.roadway < 3){
				car.rotation = initReverRoation;
				ai.isRever = true;
			}else{
				car.rotation = initRoation;
				ai.isRever = false;
			}
		}else{
			//5.确定是否转弯
			ai.isTurn = GetCarBehavior();
			car.rotation = initRoation;
			ai.isRever = false;
		}
		// GetCar skips any car whose isEnable is true, so this car is not handed out again while
		// it stays set.
		ai.isEnable = true;
		ai.turnCompleted = false;
		ai.changeMaterialsFinished = false;
		//确定转弯显示距离
		ai.startToTurnDistance = Random.Range(20, 45);
		
		ai.renderer.enabled = true;
		BoxCollider col = car.GetComponent<BoxCollider>();
		col.enabled = true;
		col.isTrigger = false;
		
		//障碍车转弯方向
		if(ai.isTurn){
			// Lane 1 always gets direction 1 and lane 4 always gets 0; lanes 2 and 3 get 0 or 1 at
			// random.
			if(ai.roadway == 1){
				ai.turnDirection = 1;
			}else if(ai.roadway == 4){
				ai.turnDirection = 0;
			}else{
				ai.turnDirection = Random.Range(0, 2);
			}
			
			
		}
		
		ai.Run();
	}
	
	
	/**
	 * 获取最大Z轴坐标的车辆
	 */
	private GameObject GetObstaclesOfMaxZ(){
		GameObject obstacle = null;
		// maxZ starts at 0, so only a car ahead of z 0 can be chosen; null means no car is.
		float maxZ = 0.0f;
		foreach(GameObject car in cars){
			if(maxZ < car.transform.position.z){
				maxZ = car.transform.position.z;
				obstacle = car;
			}
		}
		return obstacle;
		
	}
	
	/**
	 * 获取产车位置
	 */
	private Vector3 GetCarPostion(ObstacleCarAI current, bool isFirstCar, ObstacleCarType type){
		Vector3 pos;
		//获取最大Z坐标值
		GameObject obstacle = GetObstaclesOfMaxZ();
		if(obstacle == null){
			// With no car ahead of 0, the car spawns at the lead distance, e.g. player z 100 gives
			// z 170.
			pos = new Vector3(carStandardPostionX[current.roadway - 1], initCarY, CarControl.currentPostion.z + carDistanceForMoto);
		}else{
			ObstacleCarAI lastCar = obstacle.GetComponent<ObstacleCarAI>();
			float targetZ = 0F;
			//获取最长的标准距离
			float standardDistance = carLength[GetLength(type) - 1] + carLength[GetLength(type) - 1];
			//车辆在同一路
			if(lastCar.roadway == current.roadway){
				targetZ = obstacle.transform.position.z + GetCarDistanceShift(true, isFirstCar , standardDistance);
				// A slot too close to the player is pushed out to the lead distance, e.g. a last
				// car at 120 plus 10 with the player at 100 gives 130, which is raised to 170.
				if(targetZ - CarControl.currentPostion.z < carDistanceForMoto){
					targetZ = CarControl.currentPostion.z + carDistanceForMoto;
				}
				pos = new Vector3(carStandardPostionX[current.roadway - 1], initCarY, targetZ);
			}else{
				targetZ = obstacle.transform.position.z + GetCarDistanceShift(false, isFirstCar , standardDistance);
				if(targetZ - CarControl.currentPostion.z < carDistanceForMoto){
					targetZ = CarControl.currentPostion.z + carDistanceForMoto;
				}
				pos = new Vector3(carStandardPostionX[current.roadway - 1], initCarY, targetZ);
			}
		}
		return pos;
	}
	
	/**
	 * 获取车辆的长度等级
	 */
	private int GetLength(ObstacleCarType type){
		int result = 1;
		switch(type){
		case ObstacleCarType.Pika:
			result = 2;
			break;
		case ObstacleCarType.SUV:
			result = 1;
			break;
		case ObstacleCarType.FireTruck:
			result = 3;
			break;
		case ObstacleCarType.SchoolBus:
			result = 3;
			break;
		case ObstacleCarType.Car1:
			result = 1;
			break;
		case ObstacleCarType.Car2:
			result = 2;
			break;
		}
		return result;
	}
	
	/**
	 * 获取车辆距离偏移量
	 */
	private float GetCarDistanceShift(bool isOnSameWay, bool isFirstCar,float standardDistance){
		float result = 0F;
		if(isFirstCar){
			// The first car of a batch gets 35 to 56 for a lead of 70, which is above every
			// standardDistance.
			result = Random.Range(carDistanceForMoto * 0.5F, carDistanceForMoto * 0.8F);
		}else{
			// Other cars get 0.8 to 2 times standardDistance, then are raised to at least that
			// value; for 18 the range 14.4..36 becomes 18..36.
			result = Random.Range(standardDistance * 0.8F, standardDistance * 2F);
		}
		if(result < standardDistance){
			result = standardDistance;
		}
		return result;
	}
	
	/**
	 * 获取生产车辆数目
	 */
	private int GetProduceCarCount(){
		int result = 0;
		// Integer ranges exclude the maximum: a level under 3 gives 1-3, over 15 gives 1 to level,
		// even levels 4-14 give 1-7, and odd levels 3-15 give 1-5.
		if(GlobalVariable.carCountLevel < 3){
			result = Random.Range(1, 4);
		}else if(GlobalVariable.carCountLevel > 15){
			result = Random.Range(1, GlobalVariable.carCountLevel + 1);
		}else if(GlobalVariable.carCountLevel % 2 == 0){
			result = Random.Range(1, 8);
		}else{
			result = Random.Range(1, 6);
		}
		return result;
	}
	
	/**
	 * 获取障碍车辆出现的道路
	 */
	private int GetRoadway(){
		int result = Random.Range(1, 5);
		
		return result;
	}
	
	/**
	 * 获取障碍车辆出场速度
	 */
	private float GetObstacleSpeed(){
		return CarControl.minSpeed * 0.65F;
	}
	
	/**
	 * 获取车辆的体积
	 */
	private ObstacleCarType GetCarSize(){
		ObstacleCarType result;
		// Roll 1-20: Car1 30%, Car2 20%, Pika 15%, SUV 15%, FireTruck 10%, SchoolBus 10%.
		int index = Random.Range(1, 21);
		if(index <= 6){
			result = ObstacleCarType.Car1;
		}else if(index >= 7 && index <= 10){
			result = ObstacleCarType.Car2;
		}else if(index >= 11 && index <= 13){
			result = ObstacleCarType.Pika;
		}else if(index >= 14 && index <= 16){
			result = ObstacleCarType.SUV;
		}else if(index >= 17 && index <= 18){
			result = ObstacleCarType.FireTruck;
		}else{
			result = ObstacleCarType.SchoolBus;
		}
		return result;
	}
	
	/**
	 * 获取车辆的行为
	 */
	private bool GetCarBehavior() {
		bool result = false;
		int index = 0;
		//转弯概率
		int standard = 5;
		// A roll of 5 or more turns. Level 0 rolls 1-4 and never turns; level 5 rolls 1-9, so 5 in
		// 9 turn. Above 5, even levels roll 1-7 (3 in 7) and odd levels roll 1-10 (6 in 10).
		int max = standard + GlobalVariable.carTurnDifficultyLevel;
		//选择概率
		if(GlobalVariable.carTurnDifficultyLevel <= standard){
			index = Random.Range(1, max);
		}else if(GlobalVariable.carTurnDifficultyLevel % 2 == 0){
			index = Random.Range(1, standard + 3);
		}else{
			index = Random.Range(1, 11);
		}
		if(index >= standard){
			result = true;
		}
		
		return result;
	}
	
	/**
	 * 获取车辆
	 */
	private Transform GetCar(ObstacleCarType carType){
		//获取回收的障碍车辆
		Transform car = null;
		if(cars != null && cars.Length>0){
			// The first disabled pooled car is reused whatever its type; carType only picks the
			// prefab when a new instance is needed.
			foreach(GameObject c in cars){
				if( c.GetComponent<ObstacleCarAI>()){
					ObstacleCarAI ai = c.GetComponent<ObstacleCarAI>();
					if(!ai.isEnable){
						car = c.transform;
						car.rotation = initRoation;
						ai.turnCompleted = false;
						ai.changeMaterialsFinished = false;
						ai.startToRestore = false;
						break;
					}
				}
			}
		}
		if(car == null){
			//新生产Z轴偏移10
			initZCount -= 10;
			Vector3 initPosition = new Vector3(this.initPosition.x, this.initPosition.y, this.initPosition.z + initZCount);
			switch(carType){
			case ObstacleCarType.Pika:
				car = Instantiate(pika, initPosition, initRoation) as Transform;
				break;
			case ObstacleCarType.FireTruck:
				car = Instantiate(fireTruck, initPosition, initRoation) as Transform;
				break;
			case ObstacleCarType.SUV:
				car = Instantiate(suv, initPosition, initRoation) as Transform;
				break;
			case ObstacleCarType.SchoolBus:
				car = Instantiate(schoolBus, initPosition, initRoation) as Transform;
				break;
			case ObstacleCarType.Car1:
				car = Instantiate(car1, initPosition, initRoation) as Transform;
				break;
			case ObstacleCarType.Car2:
				car = Instantiate(car2, initPosition, initRoation) as Transform;
				break;
			}
			cars = GameObject.FindGameObjectsWithTag("ObstacleCar");
		}
		return car;
	}

}
