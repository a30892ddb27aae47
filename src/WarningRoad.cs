/*
 * Shows the redRoad marker for 6 seconds after a warning_block event and keeps it 90 ahead of the
 * player, at the lane X that the event's index picks from bigBlock. A new event during the display
 * changes the lane but does not reset the timer.
 */
using UnityEngine;

public class WarningRoad : MonoBehaviour {

	public GameObject redRoad;
	
	private bool isShow;
	/**大障碍道路*/
	private int index;
	private float[] bigBlock = new float[]{-2, 0, 2};
	private float durtionTime =  6f;
	
	// Use this for initialization
	void Awake () {
		GameEventHelper.dispatcher.addEventListener("warning_block", this.Warning);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isShow){
			
			redRoad.transform.position = new Vector3(bigBlock[index], 0, CarControl.currentPostion.z + 90);
			
			durtionTime -= Time.deltaTime;
			if(durtionTime < 0){
				isShow = false;
				durtionTime = 6f;
				redRoad.SetActive(false);
			}
		}
		
	}
	
	
	void OnDestroy(){
		GameEventHelper.dispatcher.removeEventListener("warning_block", this.Warning);
	}
	
	
	private void Warning(GameEvent gameEvent){
		redRoad.SetActive(true);
		// Expects the index text from warning_block, which is 0 to 2 for the three-entry bigBlock.
		index = int.Parse(gameEvent.eventParams.ToString());
		isShow = true;
	}
}
