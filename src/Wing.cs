/*
 * Animates the car's wing on open_wing, which SuperN2o sends during item nitro, and on close_wing.
 * Opening shows the wing, plays the animator and turns on the trail effect, plus the open effect
 * in high quality. The trail is hidden 3 seconds later. Closing reverses the animator and hides
 * the wing object after 1 second.
 */
using UnityEngine;

public class Wing : MonoBehaviour {
	private Animator wingAnimator;
	private GameObject wingEffect;
    private GameObject wingEffectOpen;
    private GameObject wing;

    void Awake() {
        GameEventHelper.dispatcher.addEventListener("open_wing", OpenWing);
        GameEventHelper.dispatcher.addEventListener("close_wing", CloseWing);
    }

	// Use this for initialization
	void Start () {
        wingAnimator = GetComponent<Animator>();

        wing = transform.FindChild("chibang").gameObject;

        wingEffect = transform.FindChild("WingEffect").gameObject;
        wingEffectOpen = transform.FindChild("WingOpen").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("open_wing", OpenWing);
        GameEventHelper.dispatcher.removeEventListener("close_wing", CloseWing);
    }
 
    void OpenWing(GameEvent gameEvent) {
        wing.SetActive(true);
        wingAnimator.SetBool("IsOpen", true);

        wingEffect.SetActive(true);
        if (GlobalVariable.isHighQuality) {
            wingEffectOpen.SetActive(true);
        }
		// Invoke finds the method by its name string, so HideWindEffect must keep this exact name.
		Invoke("HideWindEffect", 3f);
    }

	public void CloseWing(GameEvent gameEvent) {     
		 wingAnimator.SetBool("IsOpen", false);

        if (GlobalVariable.isHighQuality) {
            wingEffectOpen.SetActive(false);
        }
        // The 1-second delay lets the closing animation play before the wing object is
        // deactivated.
        Invoke("HideWing", 1f);
    }

	void HideWindEffect() {
	 	wingEffect.SetActive(false);
	}

    void HideWing() {
        wing.SetActive(false);
    }
}
