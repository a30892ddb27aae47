using UnityEngine;

public class SpeedUI : MonoBehaviour
{
    UILabel speed;

    // Use this for initialization
    void Start()
    {
        speed = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        // Displayed speed is the car speed times four, truncated to a whole number.
        speed.text = ((int)(CarControl.currentSpeed * 4)).ToString();
    }
}
