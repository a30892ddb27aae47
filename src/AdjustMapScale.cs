/*
 * Multiplies this object's scale on all three axes by the x scale of stretch, once at Start.
 */
using UnityEngine; 
public class AdjustMapScale : MonoBehaviour 
{ 
  public Transform stretch; 
  void Start () 
  { 
    Vector3 scale = transform.localScale;
    transform.localScale = new Vector3(scale.x*stretch.localScale.x,
                                       scale.y*stretch.localScale.x,
                                       scale.z*stretch.localScale.x);
  } 
} 
