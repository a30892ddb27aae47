/*
 * Shows the GlobalVariable.oilMode entry at index myOilModeRank - 2 and counts down how far the
 * player still is from that entry's score. FixedUpdate takes the entry's total and subtracts the
 * distance score (z position times 0.1) plus the points added by add_score events. When that gap
 * reaches zero, myOilModeRank drops by one and resultNum rises. ScoreRefresh and NextFriend then
 * slide the panel out and back in with the next entry. Nothing runs unless the list is non-empty
 * and the rank number is greater than 1.
 */
using UnityEngine;

public class FriendRankUI : MonoBehaviour
{
    public UITexture icon;
    public UILabel name;
    public UILabel score;
    public GameObject lose;

    /// <summary>
    /// changeScore is the gap shown on the label, totalScore is the current entry's score,
    /// scoreValue is the distance part of the player's score, and tempScore is the sum of the
    /// add_score points.
    /// </summary>
    private float changeScore = 0.0f;
    private float totalScore = 0.0f;
    private float scoreValue = 0.0f;
    private float tempScore = 0.0f;
    private bool isLose = false; 

    // Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("GameStart", GameStart);
        GameEventHelper.dispatcher.addEventListener("add_score", ChangeScore);
    }

    // Use this for initialization
    void Start()
    {
        GlobalVariable.resultNum = 0;

        if (GlobalVariable.oilMode.Count > 0 && GlobalVariable.myOilModeRank > 1)
        {
            ResetFriend();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("add_score", ChangeScore);
        GameEventHelper.dispatcher.removeEventListener("GameStart", GameStart);
    }

    void FixedUpdate()
    {
        if (GlobalVariable.oilMode.Count <= 0 || GlobalVariable.myOilModeRank <= 1)
        {
            return;
        }
        if (isLose == false)
        {
            // Example: at z 4000 with 150 added points the player has 400 + 150 = 550, so against
            // an entry of 900 the label shows 350.
            scoreValue = CarControl.currentPostion.z * 0.1f;
            changeScore = totalScore - (scoreValue + tempScore);
            if (changeScore <= 0)
            {
                changeScore = 0;
                isLose = true;
                lose.SetActive(true);
                lose.GetComponent<TweenScale>().ResetToBeginning();
                lose.GetComponent<TweenScale>().PlayForward();
                // Lowering the rank makes ResetFriend read the previous list entry. Once the rank
                // reaches 1, the guards in FixedUpdate and ScoreRefresh stop any further passes.
                GlobalVariable.myOilModeRank--;
                GlobalVariable.resultNum++;
                // ScoreRefresh slides the panel back after 1 second, and NextFriend loads the next
                // entry 2 seconds after that. Until NextFriend clears isLose, FixedUpdate cannot
                // count a second pass.
                Invoke("ScoreRefresh", 1.0f);
            }
            score.text = changeScore.ToString("0");
        }
    }

    private void ChangeScore(GameEvent gameEvent)
    {
        // A parameter such as "+50" has its plus sign removed before parsing. Text that is not an
        // integer makes int.Parse throw.
        int score = int.Parse((gameEvent.eventParams.ToString().Replace("+", string.Empty)).Trim());
        tempScore += score;
    }

    private void GameStart(GameEvent gameEvent)
    {
        if (GlobalVariable.oilMode.Count > 0 && GlobalVariable.myOilModeRank > 1)
        {
            GetComponent<TweenPosition>().enabled = true;
        }
    }

    private void ResetFriend()
    {
        if (GlobalVariable.oilMode.Count > 0)
        {
            // Index myOilModeRank - 2 is valid only from rank 2 upward, and both paths into this
            // method check the rank first.
            name.text = GlobalVariable.oilMode[GlobalVariable.myOilModeRank - 2].user;
            totalScore = GlobalVariable.oilMode[GlobalVariable.myOilModeRank - 2].score;
            // An icon value of the text "null" means there is no picture, so the download is
            // skipped.
            if (GlobalVariable.oilMode[GlobalVariable.myOilModeRank - 2].icon != "null")
            {
                AsyncImageDownload.Instance.LoadingTexture(GlobalVariable.oilMode[GlobalVariable.myOilModeRank - 2].icon, icon);
            }
            changeScore = totalScore;
        }
    }

    private void ScoreRefresh()
    {
        if (GlobalVariable.oilMode.Count > 0 && GlobalVariable.myOilModeRank > 1)
        {
            GetComponent<TweenPosition>().delay = 0.0f;
            GetComponent<TweenPosition>().PlayReverse();
            Invoke("NextFriend", 2.0f);
        }
    }

    private void NextFriend()
    {
        lose.SetActive(false);
        ResetFriend();
        isLose = false;
        GetComponent<TweenPosition>().PlayForward();
    }
}
