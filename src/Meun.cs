/*
 * Menu button that leaves the run. It plays the OK sound, resets Time.timeScale to 1, clears both
 * nitro flags, shows the loading object and sets returnValue to 0. Carport and the other exit
 * dialogs set 1 instead.
 */
using UnityEngine;

public class Meun : MonoBehaviour
{
    public GameObject loading;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MeunClick()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }

        if (GlobalVariable.isN2o)
        {
            GlobalVariable.isN2o = false;
        }

        if (GlobalVariable.isItemN2o)
        {
            GlobalVariable.isItemN2o = false;
        }

        loading.SetActive(true);
        GlobalVariable.returnValue = 0;
    }
}
