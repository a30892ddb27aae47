/*
 * Runs the race intro. The camera animator plays for 4.2 unscaled seconds. Then the label counts
 * down "Ready" and "Go", each popping in and sliding out. After that, timeScale is set to 1,
 * engine sound starts and, for non-newbie players, "GameStart" is sent half a second later. Timers
 * use unscaled time, so they advance whatever Time.timeScale is.
 */
using UnityEngine;

public class StartGameUI : MonoBehaviour
{
    public GameObject camera;
    Animator cameraAnimator;
    UILabel text;

    public Vector3[] cameraPostion;
    public Vector3[] cameraRostion;
    bool isAnim, isAnim1, isStart;
    /// <summary>
    /// Time left in the current countdown phase. The first phase lasts 2 seconds and later phases
    /// last 1.
    /// </summary>
    float cdTime = 2;
    /// <summary>
    /// Phase counter: 1 shows "Ready", 0 shows "Go", and -1 ends the countdown.
    /// </summary>
    int index = 1;
    float cameraTime = 4.2f;

    void Start()
    {
        text = GetComponent<UILabel>();
        cameraAnimator = camera.GetComponent<Animator>();
        cameraAnimator.SetBool("IsStart", true);
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            cdTime -= Time.unscaledDeltaTime;
            // Within a phase, the label scales in at 1s left, scales out and moves to x 340 at
            // 0.3s, snaps back to center below 0, and after -0.1 the next phase begins. isAnim and
            // isAnim1 stop each tween from restarting every frame.
            if (!isAnim && cdTime <= 1)
            {
                if (index > 0)
                {
                    text.text = "Ready";
                }
                else
                {
                    text.text = "Go"; 
                    // Camera following is switched on together with "Go".
                    camera.GetComponent<SmoothFollow>().enabled = true;
                }

                TweenScale.Begin(text.gameObject,0.3f,Vector3.one).ignoreTimeScale = true;
                isAnim = true;
            }
            if (!isAnim1&&cdTime<=0.3f)
            {
                TweenScale.Begin(text.gameObject,0.3f,Vector3.zero).ignoreTimeScale = true;
                TweenPosition.Begin(text.gameObject,0.3f,new Vector3(340,0,0)).ignoreTimeScale = true;
                isAnim1 = true;
            }
            if (cdTime<0)
            {
                text.transform.localPosition = Vector3.zero;
                if (cdTime < -0.1f)
                {
                    index--;
                    isAnim = false;
                    isAnim1 = false;
                    cdTime = 1;
                    if (index == -1)
                    {
                        isStart = false;
                        Time.timeScale = 1;
                        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Play"), this);
                        if (!GlobalVariable.isNewbie)
                        {
                            // Invoke uses scaled time, which is now 1.
                            Invoke("ShowUI", 0.5f);
                        }
                    }
                }
            }
        }
        else if (cameraTime > 0)
        {
            cameraTime -= Time.unscaledDeltaTime;
            // When the intro time runs out, the countdown starts and the animator is disabled so
            // it stops driving the camera.
            if (cameraTime < 0)
            {
                cameraTime = 0;
                isStart = true;
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "EngineStart"), this);
                cameraAnimator.enabled = false;
            }
        }
    }

    void ShowUI()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("GameStart", null), this);
    }
}
