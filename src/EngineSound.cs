/*
 * Runs the engine loop. engine_sound events start, pause or resume it, and while it runs each
 * physics step sets pitch from current speed over the car's maxSpeed.
 */
using UnityEngine; 
public class EngineSound : MonoBehaviour 
{ 
  public AudioSource engineSource; 
  bool isplay = false; 
  bool isStart; 
  float maxSpeed; 
  
  void Start () 
  { 
    maxSpeed = CarConfig.carPropertys[GlobalVariable.carIndex].maxSpeed; 
  } 
  
  void Update () 
  {  
  } 
  
  void FixedUpdate() 
  { 
    if (isStart && GlobalVariable.isSound) 
    { 
      // Pitch goes from 0.6 at standstill to 1.6 at maxSpeed; at half speed, for example, per is
      // 0.5 and pitch is 1.1.
      float per = CarControl.currentSpeed/maxSpeed; 
      engineSource.pitch = 0.6f + per;
      if (!isplay) 
      { 
        // Stop then Play starts the clip from the beginning the first time the engine runs. isplay
        // stays true after that, so only Replay calls Play again.
        engineSource.Stop();
        engineSource.Play(); 
        isplay = true; 
      } 
    } 
  } 
  
  void OnEnable() 
  { 
    GameEventHelper.dispatcher.addEventListener(GameEventType.engine_sound.ToString(), EngineSoundStatus);
  } 
  
  void OnDisable() 
  { 
    GameEventHelper.dispatcher.removeEventListener(GameEventType.engine_sound.ToString(), EngineSoundStatus);
  } 

  void EngineSoundStatus(GameEvent gameEvent)
  {
    switch(gameEvent.eventParams.ToString())
    {
        case "Play":
          isStart = true;
        break;
        case "Pause":
          isStart = false;
          engineSource.Pause();
        break;
        case "Replay":
          isStart = true;
          if (GlobalVariable.isSound)
          {
            engineSource.Play();
          }
        break;
    }
  }
} 
