/*
 * From 3 seconds after Start, checks reachability every second. When the network is lost, it asks
 * for the netError dialog, freezes game time and stops checking.
 */
using UnityEngine; 
public class CheckNetwork : MonoBehaviour 
{ 
  void Start () 
  { 
    InvokeRepeating("Check", 3f, 1f); 
  } 
  
  void Update () 
  { 
    
  } 
  
  void Check()//检测网络状态函数
  { 
    if (Application.internetReachability == NetworkReachability.NotReachable) 
    { 
      GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.show_dialog.ToString(), "netError"),this);
      Time.timeScale = 0;
      CancelInvoke("Check");
    } 
  } 
} 
