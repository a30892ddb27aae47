/*
 * Sound effect toggle. It flips GlobalVariable.isSound, saves it through GameDataManger and swaps
 * the button between pause_xk_2 for on and pause_xk_1 for off. Unlike Music, it raises no further
 * event.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.GetComponent<UIButton>().normalSprite = GlobalVariable.isSound ? "pause_xk_2" : "pause_xk_1";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TurnOnAndOffSound()
    {
        // The click sound is sent before the flag flips.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        GlobalVariable.isSound = !GlobalVariable.isSound;
        transform.GetComponent<UIButton>().normalSprite = GlobalVariable.isSound ? "pause_xk_2" : "pause_xk_1";
        GameDataManger.SetSoundStatus(GlobalVariable.isSound);
    }
}
