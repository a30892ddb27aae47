/*
 * Item panel that closes on the back key or Close. Deactivation runs OnDisable, which unfreezes
 * time and resumes the music and engine sound that GamePlayUI paused when opening it.
 */
using UnityEngine;

public class GetItemUI : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        // The back handler is registered only while the panel is visible.
        BackEvent.Register(Back);
    }

    void OnDisable()
    {
        BackEvent.UnRegister(Back);
        Time.timeScale = 1;
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Replay"), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Replay"), this);
    }

    private void Back()
    {
        Close();
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "Cancel"), this);
        this.gameObject.SetActive(false);
    }
}
