/*
 * At Start, shows either the touch control or the gravity control, following
 * GlobalVariable.isTouch, and never both.
 */
using UnityEngine; 
public class ControlModel : MonoBehaviour 
{ 
  public GameObject gravity;
  public GameObject touch;
  void Start () 
  { 
    touch.SetActive(GlobalVariable.isTouch);
    gravity.SetActive(!GlobalVariable.isTouch);
  } 
  
  void Update () 
  { 
  } 
} 
