/*
 * Buttons of the exit dialog. Exit quits the application, and Try opens
 * GlobalVariable.recommandUrl. Close, which the BackEvent handler also calls while the dialog is
 * enabled, raises close_dialog for DialogManger.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour
{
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
        Application.Quit();
        Close();
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog"), this);
    }

    private void Back()
    {
        Close();
    }

    public void Try()
    {
		Application.OpenURL(GlobalVariable.recommandUrl);
    }
}
