/*
 * Free-text share dialog. The input is cleared each time the dialog is enabled. ShareFb passes the
 * typed text to ShareInterface.Share with an empty image path and then closes through
 * close_dialog, as the BackEvent handler also does.
 */
using UnityEngine;

public class ShareDialog : MonoBehaviour
{
    public UIInput shareContent;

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
        shareContent.value = string.Empty;
    }

    private void OnDisable()
    {
        BackEvent.UnRegister(Back);
    }

    public void ShareFb()
    {
        ShareInterface.Share(shareContent.value, string.Empty);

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
}
