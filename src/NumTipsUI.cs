/*
 * Floating number popup that destroys itself 0.6 s after starting. On disable, which destruction
 * triggers, it plays the score sound and sends its text as add_score.
 */
using UnityEngine;

public class NumTipsUI : MonoBehaviour 
{
    public UISprite icon;
    public UILabel numValue;

	// Use this for initialization
	void Start () 
    {
        Destroy(this.gameObject, 0.6f);
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Score"), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("add_score", numValue.text.ToString()), this);
    }

    public void ShowUI(string numText, string iconName = "")
    {
        // An empty icon name hides the icon instead of setting a sprite.
        if (iconName.Length > 0)
        {
            icon.spriteName = iconName;
        }
        else
        {
            icon.enabled = false;
        }
        numValue.text = numText;
    }
}
