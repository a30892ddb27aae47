/*
 * Declares only empty Unity callbacks and an empty Back, and has no behaviour.
 */
using UnityEngine; 
public class StoreUIChild : MonoBehaviour 
{ 
  void Start () 
  { 

  } 
  
  void Update () 
  { 

  } 
  
  void OnEnable() 
  { 

  } 
  
  void OnDisable() 
  { 

  } 
  
  void Back() 
  { 

  } 
} 
