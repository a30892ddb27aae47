/*
 * Each physics step, holds this object 40 units ahead of CarControl.currentPostion on z, at fixed
 * x and y.
 */
using UnityEngine;

public class BGMove : MonoBehaviour 
{
	void Start () 
	{
	}

	void Update () 
	{
	}

	void FixedUpdate() 
	{
    transform.position = new Vector3(0,7.5f,CarControl.currentPostion.z+40);
  }
}
