/*
 * Police mode dialog. Get raises homepage_skip with PoliceCarport and then closes. Close, and the
 * BackEvent handler registered only while enabled, raise close_dialog for DialogManger.
 */
using UnityEngine;

public class PoliceModeDialog : MonoBehaviour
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
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "PoliceCarport"), this);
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
