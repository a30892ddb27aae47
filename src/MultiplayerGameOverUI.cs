/*
 * Multiplayer result panel. On enable it scales the info group in. One second of game time after
 * Start, it stops the music, pauses engine sound and freezes time, unless time is already stopped.
 */
using UnityEngine;

public class MultiplayerGameOverUI : MonoBehaviour {

    public GameObject info;
    public GameObject btn;

	// Use this for initialization
	void Start () 
    {
        Invoke("TimePause", 1);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnEnable()
    {
        TweenScale.Begin(info, 0.5f, Vector3.one);
    }

    private void TimePause()
    {
        if (Time.timeScale != 0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Stop"), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Pause"), this);
            Time.timeScale = 0;
        }
    }
}
