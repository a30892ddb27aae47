/*
 * At Start, spawns the car prefab chosen by GlobalVariable.carIndex. In multiplayer it is placed
 * at x from multiplayerInitPostionX[3] and keeps the prefab's own rotation.
 */
using UnityEngine; 
public class CarManger : MonoBehaviour 
{ 
  public GameObject[] car; 
  
  void Start () 
  { 
    Init(); 
  } 
  
  void Update () 
  { 
    
  } 
  
  void Init() 
  { 
    if (GlobalVariable.currentModel != GameModel.Multiplayer)
    {
      //非联机模式下实例化本地玩家
      Instantiate(car[GlobalVariable.carIndex]); 
    }
    else
    {
      //联机模式下按初始位置实例化玩家
      Instantiate(car[GlobalVariable.carIndex],new Vector3(GlobalVariable.multiplayerInitPostionX[3],0,0),car[GlobalVariable.carIndex].transform.rotation); 
    }
  } 
  
} 
