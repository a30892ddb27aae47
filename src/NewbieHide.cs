using UnityEngine;

public class NewbieHide : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Only hides; a non-newbie keeps whatever active state the scene set.
        if (GlobalVariable.isNewbie)
        {
            gameObject.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
