/*
 * Steering buttons. Pressing Left or Right writes -2 or 2 to GlobalVariable.leftAndRight, and
 * releasing writes 0, so steering reads the direction from that shared value.
 */
using UnityEngine;

public class LeftAndRight : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ControlDirection(GameObject obj)
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        // The direction is chosen by the pressed object's name. Any other name keeps the current
        // value but still plays the sound.
        switch (obj.name)
        {
            case "Left":
                GlobalVariable.leftAndRight = -2;
                break;

            case "Right":
                GlobalVariable.leftAndRight = 2;
                break;
        }
    }

    public void ReleaseDirection()
    {
        GlobalVariable.leftAndRight = 0;
    }
}
