using UnityEngine; 
/// <summary>
/// Plays this object's particles on every recovery_hp event. The listener is added in Awake and
/// removed in OnDestroy, so it also fires while disabled.
/// </summary>
public class CarRecoveryHp : MonoBehaviour 
{ 
  ParticleSystem ps; 
  
  void Awake () 
  { 
    // Taken here, not in Start: the event may come before Start or while this is disabled.
    ps = GetComponent<ParticleSystem>(); 
    GameEventHelper.dispatcher.addEventListener(GameEventType.recovery_hp.ToString(), RecoveryHp); 
  } 
  
  void Start () 
  { 
  } 
  
  void Update () 
  { 
    
  } 
  
  void OnDestroy() 
  { 
      GameEventHelper.dispatcher.removeEventListener(GameEventType.recovery_hp.ToString(), RecoveryHp); 
  } 
  
  void RecoveryHp(GameEvent gameEvent)
  { 
    ps.Play(); 
  } 
}   
