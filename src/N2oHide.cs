using UnityEngine;

public class N2oHide : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Hides the object when the current car's n2oStatus is zero.
        gameObject.SetActive(GlobalVariable.currentCarModel.n2oStatus == 0 ? false : true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
