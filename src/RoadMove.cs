using UnityEngine;

public class RoadMove : MonoBehaviour {

	public int index;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player"){
			// Called by name through SendMessage, so renaming MoveRoadForNewRoad breaks this call.
			GameObject.FindGameObjectWithTag("RoadManger").
				SendMessage("MoveRoadForNewRoad",index);

		}
	}
}
