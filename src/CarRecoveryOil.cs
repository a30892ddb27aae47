using UnityEngine; 
/// <summary>
/// Plays this object's particles on every oil_change event. The listener is added in Awake and
/// removed in OnDestroy, so it also fires while disabled.
/// </summary>
public class CarRecoveryOil : MonoBehaviour 
{ 
  ParticleSystem ps; 
  
  void Awake () 
  { 
    // Taken here, not in Start: the event may come before Start or while this is disabled.
    ps = GetComponent<ParticleSystem>(); 
    GameEventHelper.dispatcher.addEventListener(GameEventType.oil_change.ToString(), RecoveryOil); 
  } 
  
  void Start () 
  { 
  } 
  
  void Update () 
  { 
    
  } 
  
  void OnDestroy() 
  { 
      GameEventHelper.dispatcher.removeEventListener(GameEventType.oil_change.ToString(), RecoveryOil); 
  } 
  
  void RecoveryOil(GameEvent gameEvent)
  { 
    ps.Play(); 
  } 
} 
