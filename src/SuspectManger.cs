/*
 * Keeps one suspect car in play and shows its distance ahead of the player on a UI label. Init
 * runs 3 seconds after Start and again 3 seconds after each suspect_destroy event. On the first
 * call it instantiates a random suspectCar prefab; later calls only move that same car 120 to 299
 * ahead in a random lane. Each call re-initialises the car's SuspectAI and announces suspect_init.
 * FixedUpdate projects the car through the main camera's screen into the UI camera's world space
 * to place the label.
 */
using UnityEngine;

public class SuspectManger : MonoBehaviour {
	
	
	public GameObject[] suspectCar;
	
	public UILabel mile;
	public Camera mainCamera;
	public Camera uiCamera;
	
	private GameObject car;
	private Quaternion initRoation;
	//判断开始运行
	private bool isStart;
	//是否隐藏
	private bool isHide;
	
	private float[] roadway = new float[]{-2.9f, -1f, 0.8f, 2.8f};
	
	private SuspectAI ai;
	
	
	void Awake(){
		GameEventHelper.dispatcher.addEventListener("suspect_destroy", SuspectDestroy);
	}
	
	// Use this for initialization
	void Start () {
		initRoation = new Quaternion (0f, 180f, 0f, 0f);
		// Invoke finds Init by its name, so the method must keep that name.
		Invoke("Init", 3f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void FixedUpdate(){
		if(isStart){
			
			Vector3 screenPos = mainCamera.WorldToScreenPoint(ai.GetCurrentPostion());
			screenPos.z = 0;
			Vector3 wordPos = uiCamera.ScreenToWorldPoint(screenPos);
			
			//Y 超出界面进行调整
			if(wordPos.y > 0.9F){
				wordPos.y = 0.9F;
			}else if(wordPos.y < -0.9F){
				wordPos.y = -0.9F;
			}
			
			mile.transform.position = wordPos;
			mile.text = (ai.GetCurrentPostion().z - CarControl.currentPostion.z).ToString("0") + "m";
			//进入一定区域隐藏，太近也没意义了
			if((ai.GetCurrentPostion().z - CarControl.currentPostion.z) < 70){
				if(!isHide){
					mile.gameObject.SetActive(false);
					isHide = true;
				}
			}else{
				if(isHide){
					mile.gameObject.SetActive(true);
					isHide = false;
				}
				
			}
		}
	}
	
	
	void OnDestroy(){
		GameEventHelper.dispatcher.removeEventListener("suspect_destroy", SuspectDestroy);
	}
	
	private void SuspectDestroy(GameEvent gameEvent){
		mile.gameObject.SetActive(false);
		isStart = false;
		Invoke("Init", 3f);
	}
	
	/**
	 * 初始化并配置
	 */
	private void Init(){
		if(car == null){
			car = Instantiate(
				CreateSuspectCar(),
				new Vector3(roadway[Random.Range(0, roadway.Length)], 0, CarControl.currentPostion .z + Random.Range(120, 300)), 
				initRoation) as GameObject;
			ai = car.GetComponent<SuspectAI>();
		}else{
			car.transform.position = new Vector3(roadway[Random.Range(0, roadway.Length)], 0, CarControl.currentPostion.z + Random.Range(120, 300));
		}
		
		ai.Init();
		mile.gameObject.SetActive(true);
		
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("suspect_init", null), this);
		isStart = true;
		
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("message_tips", Localization.Get("GamePlayTip_Suspect")),
        	                         "Item");
	}
	
	
	/**
	 * 创建通缉犯车辆
	 */
	private GameObject CreateSuspectCar(){
		return suspectCar[Random.Range(0, suspectCar.Length)];
	}
	
}
