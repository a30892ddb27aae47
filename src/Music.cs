/*
 * Music toggle button. It flips GlobalVariable.isMusic, saves it through GameDataManger, swaps the
 * button sprite and raises bgm_status with Play or Stop. Start sets the sprite from the same flag,
 * so the button matches the saved state when it loads.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // pause_xk_2 marks music on and pause_xk_1 marks it off. Sound uses the same pair.
        transform.GetComponent<UIButton>().normalSprite = GlobalVariable.isMusic ? "pause_xk_2" : "pause_xk_1";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TurnOnAndOffMusic()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        GlobalVariable.isMusic = !GlobalVariable.isMusic;
        transform.GetComponent<UIButton>().normalSprite = GlobalVariable.isMusic ? "pause_xk_2" : "pause_xk_1";
        GameDataManger.SetMusicStatus(GlobalVariable.isMusic);

        if (GlobalVariable.isMusic)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Play"), this);
        }
        else
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Stop"), this);
        }
    }
}
