/*
 * Tracks time spent above speed 25 on this label and turns it into game-over earnings. Each
 * FixedUpdate adds to the running total and to a streak bonus. When speed drops, the streak
 * appears as a floating "+N" tip, which NumTipsUI reports as score, and the label flashes. On
 * GameOverData it writes its total and payout into the GameOverUI that sent the event.
 */
using UnityEngine;

public class HighSpeedUI : MonoBehaviour 
{
    public GameObject numTips;
    public GameObject screenDisplay;

    private UILabel highSpeed;

    private float highSpeedValue;
    private float tempValue;

    /// <summary>
    /// True while a streak above speed 25 is in progress.
    /// </summary>
    private bool isFirst;

    private Color defaultColor;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("GameOverData", GameOver);
    }

	// Use this for initialization
	void Start () 
    {
        highSpeed = GetComponent<UILabel>();
        defaultColor = highSpeed.color;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("GameOverData", GameOver);
    }

    void FixedUpdate()
    {
        if (CarControl.currentSpeed > 25)
        {
            highSpeedValue += Time.deltaTime;

            // The bonus grows 20 per second, so a 2.5 s streak shows "+50".
            tempValue += Time.deltaTime * 20;
            highSpeed.text = highSpeedValue.ToString("0.0");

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
                GameObject temp = Instantiate(numTips) as GameObject;
                temp.transform.parent = screenDisplay.transform;
                temp.transform.localPosition = new Vector3(370, 0, 0);
                temp.GetComponent<TweenPosition>().from = new Vector3(370, 0, 0);
                // ToString("0") rounds the bonus to a whole number before it becomes text.
                temp.GetComponent<NumTipsUI>().ShowUI("+" + int.Parse(tempValue.ToString("0")), string.Empty);
                tempValue = 0;
                StartAnim(new Color(1, 0, 1));
                isFirst = false;
            }
        }
    }

    private void StartAnim(Color color)
    {
        TweenColor.Begin(highSpeed.gameObject, 0.5f, color);
        Invoke("StopAnim", 0.5f);
    }

    private void StopAnim()
    {
        TweenColor.Begin(highSpeed.gameObject, 0.5f, defaultColor);
    }

    private void GameOver(GameEvent gameEvent)
    {
        GameOverUI mTemp = gameEvent.target as GameOverUI;
        mTemp.highSpeed.text = highSpeed.text.Trim();
        // Pays 2 per second, rounded up: "12.3" gives 25.
        mTemp.highSpeedMoney.text = Mathf.CeilToInt(float.Parse(mTemp.highSpeed.text) * 2) + string.Empty;
    }
}
