using UnityEngine;

/// <summary>
/// Tutorial skip button; it only opens the confirmation dialog.
/// </summary>
public class Skip : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    public void SkipNewbie()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "newbie"), this);
    }
}
