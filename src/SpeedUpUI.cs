using UnityEngine;

/// <summary>
/// Accelerator button; the flag is held while pressed.
/// </summary>
public class SpeedUpUI : MonoBehaviour
{
    private UIButton speedUp;
    // Use this for initialization
    void Start()
    {
        speedUp = GetComponent<UIButton>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpeedUp()
    {
        GlobalVariable.isSpeedUp = true;
    }

    public void SpeedDown()
    {
        GlobalVariable.isSpeedUp = false;
    }
}
