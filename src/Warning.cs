/*
 * Shows or hides the warning object on each "warning" event. HpAnim sends "true" in its red band.
 * The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class Warning : MonoBehaviour {
	public GameObject warning;

	void Awake() {
		GameEventHelper.dispatcher.addEventListener("warning", WarningTips); 
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy() {
		GameEventHelper.dispatcher.removeEventListener("warning", WarningTips);
	}

	void WarningTips(GameEvent gameEvent) {
        // Any value other than the text "true" hides the warning.
        if (gameEvent.eventParams.ToString() == "true") {
            warning.SetActive(true);
        } else {
            warning.SetActive(false);
        }
    }
}
