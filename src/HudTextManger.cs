/*
 * Shows floating HUD text for car_info_tips events. The event's target names the kind of tip, and
 * eventParams holds the amount or message. Hp and gold tips go to hp, oil and time tips go to oil,
 * and game over and any other tip go to message.
 */
using UnityEngine; 
public class HudTextManger : MonoBehaviour 
{ 
  public HUDText hp; 
  public HUDText oil; 
  public HUDText message; 
  
  void Awake () 
  { 
    GameEventHelper.dispatcher.addEventListener(GameEventType.car_info_tips.ToString(), Tips); 
  } 
  
  void Start () 
  { 
    
  } 
  
  void Update () 
  { 
    
  } 
  
  void OnDestroy() 
  { 
      GameEventHelper.dispatcher.removeEventListener(GameEventType.car_info_tips.ToString(), Tips); 
  } 
  
  void Tips(GameEvent gameEvent)
  { 
    // Text is a localized label plus the amount. For example, target HpReduce with eventParams 5
    // shows the hp label, then " - 5", in red.
    switch (gameEvent.target.ToString()) 
    { 
      case "HpAdd": 
      hp.Add(Localization.Get("Game_hud_hp") + " + " + gameEvent.eventParams.ToString(), Color.green, 0f); 
      break; 
      case "HpReduce": 
      hp.Add(Localization.Get("Game_hud_hp") + " - " + gameEvent.eventParams.ToString(), Color.red, 0f); 
      break; 
      case "OilAdd": 
      oil.Add(Localization.Get("Game_hud_oil") + " + " + gameEvent.eventParams.ToString(), Color.yellow, 0f); 
      break; 
      case "Time": 
      oil.Add(Localization.Get("Game_hud_time") + " + " + gameEvent.eventParams.ToString(), Color.cyan, 0f); 
      break; 
      case "Gold": 
      hp.Add(Localization.Get("Game_hud_gold") + " + " + gameEvent.eventParams.ToString(), Color.yellow, 0f); 
      break; 
      case "GameOver": 
      message.Add(gameEvent.eventParams.ToString(), Color.red, 0f); 
      break; 
      // For an unknown target, the target text itself is shown in green and eventParams is not
      // read.
      default: 
      message.Add(gameEvent.target.ToString(), Color.green, 0f); 
      break; 
    } 
  } 
} 
