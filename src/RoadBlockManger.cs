/*
 * On a fixed-step countdown, this sometimes places a large roadblock 200 ahead of the player's z
 * at one of three X positions, then dispatches warning, tip and sound events. The first check
 * comes when the initial 20 runs out; later checks wait Constant.BLOCK_REFRESH_TIME. Scene index 3
 * draws from scen4blackBig instead of blackBig.
 */
using UnityEngine;

public class RoadBlockManger : MonoBehaviour {
	
		
	//障碍物
	/**大障碍物*/
	public GameObject[] blackBig;
	
	//【4区障碍物】
	public GameObject[] scen4blackBig;
	
	/**大障碍物出现位置*/
	private float[] bigBlock = new float[]{-2, 0, 2};

	
	/**障碍物生成时间*/
	private float blockTime = 20;
	
	private int refreshDistance = 200;
	
	
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		
	}
	
	void FixedUpdate(){
		blockTime -= Time.deltaTime;
		
		if(blockTime < 0){
			CreateBlock();
			blockTime = Constant.BLOCK_REFRESH_TIME;
		}
	}
	
	
	void OnDestroy(){
		
	}
	
	private void CreateBlock(){
		 int percent = Random.Range(0, 100);
		 // Random.Range excludes 100, so 0-79 return here and 80-99 go on.
		 if(percent<80){
			 //20%生产道路障碍物
			 return;
		 }
		
		int type = Random.Range(0, bigBlock.Length);
		//[4区做出特殊处理-只出现大石块]
		if(GlobalVariable.sceneIndex == 3){
			Instantiate(scen4blackBig[Random.Range(0, scen4blackBig.Length)], new Vector3(
				 bigBlock[type], 0, 
				 CarControl.currentPostion.z + refreshDistance), 
				 Quaternion.Euler(new Vector3(-90f, -180f, 0f)));
			
			
		}else{
			Instantiate(blackBig[Random.Range(0, blackBig.Length)], new Vector3(
				 bigBlock[type], 0, 
				 CarControl.currentPostion.z + refreshDistance), 
				 Quaternion.Euler(new Vector3(-90f, -180f, 0f)));
		}
		
		// type is the bigBlock index, sent as text; WarningRoad parses it back to index its own
		// matching three-position table.
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("warning_block",type.ToString()),this);
		//位置障碍物提示
		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("message_tips", Localization.Get("GamePlayTip_Obstacle")),"Warning");

		GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Tips"), this);

	}
}
