/*
 * Lets the player choose gravity or touch control. OnEnable presets the two toggles from
 * GlobalVariable.isTouch, and Control sets that flag from the clicked object's name and stores it
 * through GameDataManger.
 */
using UnityEngine;

public class SettingUI : MonoBehaviour {
    public UIToggle gravity, touch;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
   
    void OnEnable()
    {
        gravity.startsActive = !GlobalVariable.isTouch;
        touch.startsActive = GlobalVariable.isTouch;
    }

    public void Control(GameObject obj)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "OK"), this);
        switch(obj.name)
        {
            case "Gravity":
                if (GlobalVariable.isTouch)
                {
                    GlobalVariable.isTouch = false;
                }
                break;
            case "Touch":
                if (!GlobalVariable.isTouch)
                {
                    GlobalVariable.isTouch = true;
                }
                break;
        }

        // Storing runs on every click, even when the choice is unchanged or the name matches
        // neither case.
        GameDataManger.SetControlStatus(GlobalVariable.isTouch);
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent(GameEventType.effect_sound.ToString(), "Cancel"), this);
        gameObject.SetActive(false);
    }
}
