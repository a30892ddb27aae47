/*
 * Builds the road from the prefab picked by GlobalVariable.sceneIndex and lays its five child
 * segments, RoadA to RoadE, end to end 640 apart along z. MoveRoadForNewRoad is reached by name
 * through SendMessage from RoadMove's trigger. It moves one segment to the slot past the current
 * end, so the road leapfrogs ahead of the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManger : MonoBehaviour {
	
	/**场景道路*/
	public GameObject[] roadObject;
	/**雪地背景*/
	public GameObject snow;
	
	private int roadLength;
	
	/**场景道路*/
	private GameObject currentRoad;
	private List<Transform> road = new List<Transform>();
	
	//路段移动的偏移量
	private int moveOffset=640;
	
	
	void Start(){
		Init();
	}
	
	/**
	 * 初始化地图
	 */
	private void Init(){
		
		if(null == currentRoad)
		{
			currentRoad = (GameObject)UnityEngine.Object.Instantiate(this.roadObject[GlobalVariable.sceneIndex]);			
			// The snow backdrop is shown only for scene index 3.
			snow.SetActive (GlobalVariable.sceneIndex == 3 ? true : false);
		}
		road.Add(currentRoad.transform.FindChild("RoadA"));
		road.Add(currentRoad.transform.FindChild("RoadB"));
		road.Add(currentRoad.transform.FindChild("RoadC"));
		road.Add(currentRoad.transform.FindChild("RoadD"));
		road.Add(currentRoad.transform.FindChild("RoadE"));
		
		//初始化道路
		for(int i = 0; i< road.Count; i++){
			// Segments start at z 0, 640, 1280, 1920 and 2560, so roadLength 2560 is the start of
			// the last one.
			road[i].position = new Vector3(0, 0, moveOffset * i);
		}
		//当前道路视野总长度
		roadLength = moveOffset * 4;
	}
	
	
	void Update(){
		
	}
	/**
	 *移动并添加道路 
	 */
	private void MoveRoadForNewRoad(int index){
		
		// Each call moves the end forward by 640, so the first call places a segment at 3200; an
		// index past the list falls back to 0.
		roadLength += moveOffset;
		if(index >= road.Count){
			index = 0;
		}
		road[index].position = new Vector3(0, 0, roadLength);
			
	}
}
