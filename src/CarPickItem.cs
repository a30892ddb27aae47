/*
 * Plays this object's particle system on each item_gold_add event. The listener is added in Awake
 * and removed in OnDestroy.
 */
using UnityEngine; 
public class CarPickItem : MonoBehaviour 
{ 
  ParticleSystem ps; 
  
  void Awake () 
  { 
    GameEventHelper.dispatcher.addEventListener(GameEventType.item_gold_add.ToString(), PickItem); 
  } 
  
  void Start () 
  { 
    ps = GetComponent<ParticleSystem>(); 
  } 
  
  void Update () 
  { 
    
  } 
  
  void OnDestroy() 
  { 
      GameEventHelper.dispatcher.removeEventListener(GameEventType.item_gold_add.ToString(), PickItem); 
  } 
  
  void PickItem(GameEvent gameEvent)
  { 
    ps.Play(); 
  } 
}   
