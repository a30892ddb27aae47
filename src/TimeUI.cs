/*
 * Counts down from 180 seconds. Reaching zero sets gameoverValue to 2 and isCrash to true. Each
 * "time_recovery" adds 15 seconds with a flash.
 */
using UnityEngine;

public class TimeUI : MonoBehaviour
{
    UILabel time;
    float timeValue;
    Color defaultColor;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("time_recovery", TimeRecovery);
    }

    // Use this for initialization
    void Start()
    {
        time = GetComponent<UILabel>();
        defaultColor = time.color;
        timeValue = 180;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("time_recovery", TimeRecovery);
    }

    void FixedUpdate()
    {
        // The guard stops the countdown at zero, so the end flags are set only on the step that
        // crosses zero.
        if (timeValue > 0)
        {
            timeValue -= Time.deltaTime;
            if (timeValue < 0)
            {
                timeValue = 0;
                GlobalVariable.gameoverValue = 2;
                GlobalVariable.isCrash = true;
            }
            time.text = timeValue.ToString("0.0");
        }
    }

    void TimeRecovery(GameEvent gameEvent)
    {
        // Example: 3.2 seconds left becomes 18.2.
        timeValue += 15;
        StartAnim();
    }

    void StartAnim()
    {
        TweenScale.Begin(this.gameObject, 0.3f, new Vector3(1.2f, 1.2f, 1));
        TweenColor.Begin(this.time.gameObject, 0.3f, Color.red);
        Invoke("StopAnim", 0.3f);
    }

    void StopAnim()
    {
        TweenScale.Begin(this.gameObject, 0.3f, Vector3.one);
        // Returns to the color captured in Start, unlike ScoreUI's fixed green.
        TweenColor.Begin(time.gameObject, 0.3f, defaultColor);
    }
}
