/*
 * Pause panel that closes on back. Whenever it is disabled, it restores Time.timeScale to 1 and
 * sends "Replay" for both background music and engine sound.
 */
using UnityEngine;

public class PauseUI : MonoBehaviour
{
	void Start ()
    {
	
	}

    void OnEnable()
    {
        // Registering here and unregistering in OnDisable keeps the back handler live only while
        // the panel is shown.
        BackEvent.Register(Back);
    }

    void OnDisable()
    {
        BackEvent.UnRegister(Back);
        Time.timeScale = 1;
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Replay"), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Replay"), this);
    }

    void Update()
    {
	
	}

    void Back()
    {
        Close();
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Cancel"), this);
        gameObject.SetActive(false);
    }
}
