/*
 * Shows upGradeComponent on each carport_preview event only when the current car model's status is
 * non-zero, listening from Awake until OnDestroy.
 */
using UnityEngine;

public class CarUpDateComponent : MonoBehaviour {
    public GameObject upGradeComponent;

    void Awake() {
        GameEventHelper.dispatcher.addEventListener("carport_preview", Preview);
    }

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_preview", Preview);
    }

    private void Preview(GameEvent gameEvent) {
        upGradeComponent.SetActive(GlobalVariable.currentCarModel.status == 0 ? false : true);
    }
}
