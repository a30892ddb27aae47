/*
 * One row of the multiplayer result table. The row index counts from the end of playerAIArray, so
 * row 0 shows entry 3. Init runs on each enable. It picks a random credit change, a gain for rows
 * 0 and 1 and a loss for rows 2 and 3, saves the local player's new credit at once and shows the
 * old score. Update waits one unscaled second, then animates the shown score toward the new value,
 * so the animation also runs while game time is frozen.
 */
using UnityEngine;

public class MultiplayerResultItemUI : MonoBehaviour
{
    public int index;
    public UILabel name;
    public UILabel score;
    public UILabel addScore;
    public UISprite level;
    public UISprite winOrLose;

    private bool isNumChange;
    private bool isStart;
    private float addScoreValue;
    /// <summary>
    /// Full change for this row, kept while addScoreValue counts down.
    /// </summary>
    private float temp;
    private float tempTime = 1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!isStart)
        {
            tempTime -= Time.unscaledDeltaTime;
            if (tempTime <= 0)
            {
                isNumChange = true;
                isStart = true;
            }
        }

        if (isNumChange)
        {
            // Counts 30 points per real second; a gain of 25 takes about 0.83 s.
            addScoreValue -= Time.unscaledDeltaTime * 30;
            if (addScoreValue < 0)
            {
                addScoreValue = 0;
                isNumChange = false;
            }

            if (index < 2)
            {
                // Base plus the part already counted; base 100 with gain 25 runs from 100 to 125.
                score.text = (GlobalVariable.playerAIArray[3 - index].score + (temp - addScoreValue)).ToString("0");
            }
            else
            {
                // A losing row whose score is 0 or less shows 0 throughout.
                if (GlobalVariable.playerAIArray[3 - index].score <= 0)
                {
                    score.text = 0 + string.Empty;
                }
                else
                {
                    score.text = (GlobalVariable.playerAIArray[3 - index].score - (temp - addScoreValue)).ToString("0");
                }
            }
        }
    }

    void OnEnable()
    {
        Init();
    }

    private void Init()
    {
        name.text = GlobalVariable.playerAIArray[3 - index].user;
        level.spriteName = GameDataManger.GetCreditLevel(GlobalVariable.playerAIArray[3 - index].score);
        switch (index)
        {
            case 0:
                // Int Random.Range excludes the upper bound: 23 to 27 here, 8 to 11 for the middle
                // rows.
                addScoreValue = Random.Range(23, 28);
                break;
            case 1:
                addScoreValue = Random.Range(8, 12);
                break;
            case 2:
                addScoreValue = Random.Range(8, 12);
                break;
            case 3:
                addScoreValue = Random.Range(23, 28);
                break;
            default:
                break;
        }

        // Only the row whose user matches the local multiplayer name saves its credit, cast to
        // int.
        if (GlobalVariable.playerAIArray[3 - index].user == GlobalVariable.mutliplayerName)
        {
            if (index < 2)
            {
                GameDataManger.SetCurrentCredit((int)(GlobalVariable.playerAIArray[3 - index].score + addScoreValue));
            }
            else
            {
                GameDataManger.SetCurrentCredit((int)(GlobalVariable.playerAIArray[3 - index].score - addScoreValue));
            }
        }

        temp = addScoreValue;
        score.text = GlobalVariable.playerAIArray[3 - index].score + string.Empty;
        if (index < 2)
        {
            addScore.text = "+" + addScoreValue;
        }
        else
        {
            addScore.text = "-" + addScoreValue;
        }

	}
}
