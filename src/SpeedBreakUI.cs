using UnityEngine;

/// <summary>
/// Brake button; the flag is held while pressed.
/// </summary>
public class SpeedBreakUI : MonoBehaviour
{
    private UIButton speedBeark;
    // Use this for initialization
    void Start()
    {
        speedBeark = GetComponent<UIButton>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpeedBreak()
    {
        GlobalVariable.isBrake = true;
    }

    public void SpeedRecovery()
    {
        GlobalVariable.isBrake = false;
    }
}
