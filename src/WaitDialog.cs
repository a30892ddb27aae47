using UnityEngine;

/// <summary>
/// Wait dialog that the back key cannot dismiss.
/// </summary>
public class WaitDialog : MonoBehaviour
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

    /// <summary>
    /// Empty, so back-key presses are consumed while waiting.
    /// </summary>
    private void Back()
    {
    }
}
