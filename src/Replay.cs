/*
 * Replay button. It plays the OK sound, resets Time.timeScale to 1, and clears the crash flag and
 * both nitro flags, since these static flags outlive the scene load. It then reloads the GamePlay
 * scene.
 */
using UnityEngine;

public class Replay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReplayGame()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }

        if (GlobalVariable.isCrash)
        {
            GlobalVariable.isCrash = false;
        }

        if (GlobalVariable.isN2o)
        {
            GlobalVariable.isN2o = false;
        }

        if (GlobalVariable.isItemN2o)
        {
            GlobalVariable.isItemN2o = false;
        }

        // This loads by scene name directly, unlike the menu exits, which show a loading object.
        Application.LoadLevel("GamePlay");
    }
}
