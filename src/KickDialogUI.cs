using UnityEngine;

/// <summary>
/// Dialog shown for "kick"; the back key closes it.
/// </summary>
public class KickDialogUI : MonoBehaviour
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

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog", "kick"), this);
    }

    private void Back()
    {
        Close();
    }
}
