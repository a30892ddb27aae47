/*
 * Spawns pickups 300 units ahead of the car at one of four lane x positions, on two separate
 * timers. Items come every Constant.ITEM_REFRESH_TIME seconds and gold every
 * Constant.GOLD_REFRESH_TIME seconds.
 */
using UnityEngine; 
public class ItemsManger : MonoBehaviour  
{ 
  //道具和礼盒prefab
  public GameObject smallOil; 
  public GameObject bigOil; 
  public GameObject hpBox; 
  public GameObject gold;
  
  //道具出现在路桥上X轴的位置
  float[] itemX = new float[] { -3f, -1f, 1f, 2.8f }; 

  float blockTime = Constant.ITEM_REFRESH_TIME; 
  float goldTime = Constant.GOLD_REFRESH_TIME; 

  void Start () 
  { 
  } 
  
  void Update () 
  { 
    
  } 
  
  void FixedUpdate() 
  { 
    // Inside FixedUpdate, Time.deltaTime gives the fixed step, so both timers follow game time and
    // stop while the game is paused.
    blockTime -= Time.deltaTime; 
    goldTime -= Time.deltaTime; 
    if(blockTime < 0) 
    { 
      CreateItem(); 
      blockTime = Constant.ITEM_REFRESH_TIME; 
    } 
    if(goldTime < 0) 
    { 
      CreateGold(); 
      goldTime = Constant.GOLD_REFRESH_TIME;
    } 
  } 
  
  void CreateItem() 
  { 
    // r runs from 0 to 99: 0–79 gives a small oil can (80%), 80–89 an hp box (10%), and 90–99 a
    // big oil can (10%).
    int r = Random.Range(0, 100); 
    if (r < 80) 
    { 
      //小油桶
      Instantiate(smallOil,new Vector3(itemX[Random.Range(0, itemX.Length)],0.25f,CarControl.currentPostion.z + 300),Quaternion.Euler(new Vector3(-90f,-180f,0f))); 
    } 
    else if (r >= 80 && r < 90) 
    { 
      //礼盒
      Instantiate(hpBox,new Vector3(itemX[Random.Range(0, itemX.Length)],0.25f,CarControl.currentPostion.z + 300),Quaternion.Euler(new Vector3(-90f,-180f,0f))); 
    } 
    else 
    { 
      //大油桶
      Instantiate(bigOil,new Vector3(itemX[Random.Range(0, itemX.Length)],0.25f,CarControl.currentPostion.z + 300),Quaternion.Euler(new Vector3(-90f,-180f,0f))); 
    } 
  } 
  
  void CreateGold() 
  { 
    // Gold sits at height 0 with no rotation, unlike items, which sit at 0.25 and are turned -90
    // and -180 degrees.
    Instantiate(gold,new Vector3(itemX[Random.Range(0, itemX.Length)],0f,CarControl.currentPostion.z + 300),Quaternion.Euler(Vector3.zero)); 
  } 
} 
