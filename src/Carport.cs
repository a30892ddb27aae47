/*
 * Leaves the current run from a button press. It plays the OK sound, resets Time.timeScale to 1,
 * clears both nitro flags and ends newbie mode, saving that status and switching to the Normal
 * model. It then shows the loading object with returnValue set to 1.
 */
using UnityEngine;

public class Carport : MonoBehaviour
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

    public void ReturnCarport()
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

        if (GlobalVariable.isNewbie)
        {
            GlobalVariable.isNewbie = false;
            GameDataManger.SetNewbieStatus(GlobalVariable.isNewbie);
            GlobalVariable.currentModel = GameModel.Normal;
        }

        loading.SetActive(true);
        // Meun sets 0 here instead, so the loading step can tell the two exits apart.
        GlobalVariable.returnValue = 1;
    }
}
