using UnityEngine;

public class RoadArrow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// When isFront is false the arrow is lowered to y 0 and turned 180 degrees on z.
		transform.localPosition = (GlobalVariable.isFront == true) ? new Vector3(2.0f, 12f, 0.05f) : new Vector3(2.0f, 0f, 0.05f);
		transform.localRotation = (GlobalVariable.isFront == true) ? Quaternion.Euler(Vector3.zero) : Quaternion.Euler(new Vector3(0, 0, 180));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
