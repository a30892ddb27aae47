/*
 * Destroys its object lifetime seconds after Awake. While timeScale is 0 it counts down unscaled
 * time itself instead.
 */
using UnityEngine; 
public class DestroyObj : MonoBehaviour  
{ 
  public float lifetime = 2f; 
  
  void Awake() 
  { 
    Destroy(gameObject,lifetime); 
  } 
  
  void Update()
  { 
    if(Time.timeScale==0)
    { 
      lifetime -= Time.unscaledDeltaTime; 
      if (lifetime < 0) 
      { 
        Destroy(gameObject); 
      } 
    } 
  } 
} 
