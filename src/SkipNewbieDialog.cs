/*
 * Confirmation dialog for skipping the newbie run. Enabling it sets Time.timeScale to 0, which
 * pauses the game behind it, while DialogManger's tweens and close timer ignore the time scale and
 * keep running. Close and Skip both reset the scale to 1. Skip also ends newbie mode the same way
 * Carport.ReturnCarport does, then shows loading with returnValue 1 before closing.
 */
using UnityEngine;

public class SkipNewbieDialog : MonoBehaviour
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

    private void OnEnable()
    {
        Time.timeScale = 0.0f;
    }

    private void OnDisable()
    {
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog"), this);

        if (Time.timeScale != 1.0f)
        {
            Time.timeScale = 1.0f;
        }
    }

    public void Skip()
    {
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
        GlobalVariable.returnValue = 1;
        Close();
    }
}
