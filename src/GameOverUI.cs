/*
 * Shows the end-of-run earnings panel for the single-player modes. OnEnable runs before Start, and
 * its GameOverData event lets listeners such as HighSpeedUI write the result labels. Start then
 * parses those labels into one money total chosen by game mode. Update counts the shown total up
 * from 0 and, on the frame the count ends, shows the buttons, credits and saves the player, and
 * announces the change. One second after Start, game time is frozen and the music stopped.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {

    public UILabel distance;
    public UILabel distanceMoney;
    public UILabel overTake;
    public UILabel overTakeMoney;
    public UILabel highSpeed;
    public UILabel highSpeedMoney;
    public UILabel destroyCar;
    public UILabel destroyCarMoney;
    public UILabel reverLine;
    public UILabel reverLineMoney;
    public UILabel suspect;
    public UILabel suspectMoney;

    public UILabel thisScore;
    public UILabel totalMoney;

    public GameObject info;
    public GameObject btn;

    /// <summary>
    /// Full earnings of the run, fixed in Start and credited once.
    /// </summary>
    private int money;
    /// <summary>
    /// Amount still to count up; zero means the count is finished or never began.
    /// </summary>
    private int moneyTemp;
    private int moneyShow;

    void Awake()
    {
    }
	// Use this for initialization
	void Start () 
    {
        // Invoke waits one second of scaled game time.
        Invoke("TimePause", 1);
        switch (GlobalVariable.currentModel)
        {
            case GameModel.Normal:
                // Distance and high-speed earnings can be fractional, so the sum is rounded up;
                // 12.5 + 25 + 40 + 60 gives 138.
                money = Mathf.CeilToInt(float.Parse(distanceMoney.text) + float.Parse(highSpeedMoney.text) + int.Parse(destroyCarMoney.text) + int.Parse(overTakeMoney.text));
                suspect.transform.parent.gameObject.SetActive(false);

                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    int curScore = int.Parse(thisScore.text);
                    int highScore = GameDataManger.GetModeModel(GameModel.Normal).highScore;
                    // Only when a network is reachable, the larger of this run's score and the
                    // stored Normal high score goes to the NormalMode leaderboard.
                    RankInterface.SubmitScore("NormalMode", curScore > highScore ? curScore : highScore);
                }
                break;
            case GameModel.DoubleLine:
                money = Mathf.CeilToInt(float.Parse(distanceMoney.text) + float.Parse(highSpeedMoney.text) + float.Parse(reverLineMoney.text) + int.Parse(destroyCarMoney.text) + int.Parse(overTakeMoney.text));
                suspect.transform.parent.gameObject.SetActive(false);
                break;
            case GameModel.Time:
                money = Mathf.CeilToInt(float.Parse(distanceMoney.text) + float.Parse(highSpeedMoney.text) + int.Parse(destroyCarMoney.text) + int.Parse(overTakeMoney.text));
                suspect.transform.parent.gameObject.SetActive(false);
                reverLine.transform.parent.gameObject.SetActive(false);
                break;
            case GameModel.Police:
                // Police earns only from destroyed cars, overtakes and suspects; the distance and
                // speed labels become "-" after the sum, so they are never parsed.
                money = Mathf.CeilToInt(int.Parse(destroyCarMoney.text) + int.Parse(overTakeMoney.text) + int.Parse(suspectMoney.text));
                reverLine.transform.parent.gameObject.SetActive(false);
                highSpeed.text = "-";
                highSpeedMoney.text = "-";
                distance.text = "-";
                distanceMoney.text = "-";
                break;
            case GameModel.Casual:
            case GameModel.Newbie:
                money = Mathf.CeilToInt(float.Parse(distanceMoney.text) + float.Parse(highSpeedMoney.text) + int.Parse(destroyCarMoney.text) + int.Parse(overTakeMoney.text));
                suspect.transform.parent.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        moneyTemp = money;
        // Nothing to count up: the buttons show at once.
        if (moneyTemp == 0) btn.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Uses no delta time, so the count keeps running after TimePause freezes the game.
        if (moneyTemp != 0)
        {
            // Steps by 20 while at least 20 remain; 45 shows 20, then 40, then the else branch
            // adds the last 5.
            if ((moneyTemp / 20) > 0)
            {
                moneyTemp -= 20;
                moneyShow += 20;

                // An exact multiple of 20 ends here rather than in the else branch; either way
                // money is credited once, because moneyTemp is zero afterwards.
                if (moneyTemp == 0)
                {
                    btn.SetActive(true);
                    // FreeGold appears only when a rewarded video is reported available.
                    btn.transform.FindChild("FreeGold").gameObject.SetActive(VideoADInterface.GetVideoADStatus() ? true : false);

                    AdMobInterface.DisplayInterstitial(20);
                    // The whole total, not moneyShow, is added before saving.
                    GlobalVariable.player.money += money;
                    GameDataManger.SetPlayerModel();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
                }
            }
            else
            {
                moneyShow += moneyTemp;
                moneyTemp = 0;

                btn.SetActive(true);
                btn.transform.FindChild("FreeGold").gameObject.SetActive(VideoADInterface.GetVideoADStatus() ? true : false);

                AdMobInterface.DisplayInterstitial(20);
                GlobalVariable.player.money += money;
                GameDataManger.SetPlayerModel();
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
            }

            totalMoney.text = moneyShow + string.Empty;
        }
    }

    void OnEnable()
    {
        // Sent before Start runs, so listeners fill the labels that Start parses.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("GameOverData", null), this);
        TweenScale.Begin(info, 0.5f, Vector3.one);

        totalMoney.text = 0 + string.Empty;
    }

    private void TimePause()
    {
        // Does nothing if time is already stopped.
        if (Time.timeScale != 0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Stop"), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Pause"), this);
            Time.timeScale = 0;
        }
    }
}
