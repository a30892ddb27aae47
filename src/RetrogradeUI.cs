/*
 * Measures how long the car stays at negative x, counting up while CarControl.currentPostion.x <
 * 0. It flashes cyan when the car crosses below zero and magenta when it crosses back. On
 * "GameOverData" it reports the time and a coin value to GameOverUI.
 */
using UnityEngine;

public class RetrogradeUI : MonoBehaviour {

    UILabel retrogradeTime;
    float retrogradeTimeValue;
    bool isFirst;
    Color defaultColor;
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("GameOverData", GameOver);
    }

	// Use this for initialization
	void Start () {
        retrogradeTime = GetComponent<UILabel>();
        defaultColor = retrogradeTime.color;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("GameOverData", GameOver);
    }

    void FixedUpdate()
    {
        if (CarControl.currentPostion.x < 0)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the sum is the time spent
            // below zero. The label shows one decimal, so 2.46 reads "2.5".
            retrogradeTimeValue += Time.deltaTime;
            retrogradeTime.text = retrogradeTimeValue.ToString("0.0");
            // isFirst holds whether the previous step was below zero, so each flash fires only on
            // a crossing.
            if (!isFirst)
            {
                StartAnim(Color.cyan);
                isFirst = true;
            }

        }
        else
        {
            
            if (isFirst)
            {
                StartAnim(new Color(1, 0, 1));
                isFirst = false;
            }
        }
    }
    void StartAnim(Color color)
    {
        TweenColor.Begin(retrogradeTime.gameObject, 0.5f, color);
        // Tweens to the given color over 0.5s, then StopAnim tweens back to the color captured in
        // Start.
        Invoke("StopAnim", 0.5f);
    }

    void StopAnim()
    {
        TweenColor.Begin(retrogradeTime.gameObject, 0.5f, defaultColor);
    }

    void GameOver(GameEvent gameEvent)
    {
        GameOverUI gameover = gameEvent.target as GameOverUI;
        gameover.reverLine.text = retrogradeTime.text.Trim();
        // The coin value comes from the shown one-decimal text, rounded up: "2.5" gives 3.
        gameover.reverLineMoney.text = Mathf.CeilToInt(float.Parse(gameover.reverLine.text)).ToString();
    }
}
