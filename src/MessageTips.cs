/*
 * Shows a tip label when a "message_tips" event arrives, colours its gradient by the event target,
 * and hides it again after four seconds. The listener is added in Awake and removed in OnDestroy.
 * Update counts down only while a tip is shown.
 */
using UnityEngine;

public class MessageTips : MonoBehaviour {

    public UILabel message;
    private float showTime = 4.0f;
    private bool isShow;

    void Awake() {
        GameEventHelper.dispatcher.addEventListener("message_tips", ShowTips);
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isShow) 
        {
            // Unscaled time keeps the countdown running even when the game is paused with
            // timeScale at zero.
            showTime -= Time.unscaledDeltaTime;
            if (showTime < 0) 
            {
                Cancel();
                // Restored here so that the next tip starts from a full four seconds.
                showTime = 4.0f;
                isShow = false;
            }
        }
	}

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("message_tips", ShowTips);
    }

    private void ShowTips(GameEvent gameEvent) 
    {
        message.gameObject.SetActive(true);
        message.text = gameEvent.eventParams.ToString();
        // A target other than these three leaves the previous gradient colour in place.
        switch (gameEvent.target.ToString()) 
        {
                case "Warning":
                    message.gradientBottom = Color.red;
                    break;
                case "Item":
                    message.gradientBottom = Color.yellow;
                    break;
                case "Message":
                    message.gradientBottom = Color.cyan;
                    break;
        }
        isShow = true;
    }

    private void Cancel()
    {
        message.gameObject.SetActive(false);
    }
}
