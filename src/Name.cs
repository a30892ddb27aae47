/*
 * After each frame's movement, places this object on the UI camera over the spot where obj appears
 * to the main camera, turned to face the same way as the UI camera.
 */
using UnityEngine;

public class Name : MonoBehaviour {

	public GameObject obj;
	public Camera mUICamera;
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void LateUpdate()

{

		Vector3 v3 = Camera.main.WorldToScreenPoint(obj.transform.position); 
		Vector3 n3 = mUICamera.ScreenToWorldPoint(v3);
		transform.position=n3;
		transform.rotation=mUICamera.transform.rotation;
}

}
