/*
 * Buttons of the currency shortage dialog. Get leads to the store and then closes the dialog, and
 * Close raises close_dialog. Back, which is registered with BackEvent only while the dialog is
 * enabled, does the same as Close.
 */
using UnityEngine;

public class LackDialogUI : MonoBehaviour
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

    public void Get()
    {
        // In scene 0 the home page is asked to switch to Store, and in scene 1 show_store is
        // raised. In any other scene the dialog only closes.
        switch (Application.loadedLevel)
        {
            case 0:
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Store"), this);
                break;

            case 1:
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_store"), this);
                break;
        }

        Close();
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog", "lack"), this);
    }

    private void Back()
    {
        Close();
    }
}
