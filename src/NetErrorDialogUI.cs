/*
 * Network error dialog. Its Exit button leaves the run the same way Carport.ReturnCarport does: OK
 * sound, time scale reset to 1, both nitro flags cleared, newbie mode ended and saved, loading
 * shown and returnValue set to 1.
 */
using UnityEngine;

public class NetErrorDialogUI : MonoBehaviour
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
        BackEvent.Register(Back);
    }

    private void OnDisable()
    {
        BackEvent.UnRegister(Back);
    }

    public void Exit()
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
        GlobalVariable.returnValue = 1;
    }
    /// <summary>
    /// This handler is registered with BackEvent while the dialog is enabled but is empty, so the
    /// back action leaves this dialog open.
    /// </summary>
    private void Back()
    {
    }
}
