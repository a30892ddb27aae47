/*
 * Shows the running score as the car's z times 0.1, plus bonus points gathered from "add_score"
 * events. On "GameOverData" it copies the shown score into GameOverUI and, for non-newbie players,
 * stores it as the round score and raises the mode's high score. "rank_score" only stores the
 * round score. The label text is the source for both.
 */
using UnityEngine;

public class ScoreUI : MonoBehaviour
{
    UILabel score;
    float scoreValue;
    float tempScore;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("GameOverData", GameOver);
        GameEventHelper.dispatcher.addEventListener("add_score", AddScore);
        GameEventHelper.dispatcher.addEventListener("rank_score", Rank_score);
    }

    void Start()
    {
        score = GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {

      
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("GameOverData", GameOver);
        GameEventHelper.dispatcher.removeEventListener("add_score", AddScore);
        GameEventHelper.dispatcher.removeEventListener("rank_score", Rank_score);
    }

    void FixedUpdate()
    {
            scoreValue = CarControl.currentPostion.z * 0.1f;
            // Example: z 1234 gives 123.4; with a 50 bonus, 173.4 shows as "173".
            score.text = (scoreValue + tempScore).ToString("0");
    }

    void AddScore(GameEvent gameEvent)
    {
        // Accepts a parameter such as "+50". The plus sign and spaces are removed before parsing.
        int temp = int.Parse(gameEvent.eventParams.ToString().Replace("+", string.Empty).Trim());
        tempScore += temp;
        StartAnim();
    }

    void GameOver(GameEvent gameEvent)
    {
        GameOverUI gameover = gameEvent.target as GameOverUI;
        gameover.thisScore.text = score.text;
        if (!GlobalVariable.isNewbie)
        {
            ModeModel model = GameDataManger.GetModeModel(GlobalVariable.currentModel);
            // Parsed from the label, so the stored score is the rounded whole number the player
            // saw.
            GlobalVariable.roundSocre = int.Parse(score.text);
            // Saves only when the score beats the stored high score; a tie keeps the old record.
            if (model.highScore < GlobalVariable.roundSocre)
            {
                model.highScore = GlobalVariable.roundSocre;
                GameDataManger.SetModeModel(GlobalVariable.currentModel, model);
            }
        }
    }

    void Rank_score(GameEvent gameEvent)
    {
        GlobalVariable.roundSocre = int.Parse(score.text);
    }

    void StartAnim()
    {
        // Grows to 1.2 and turns red for 0.3s. StopAnim then returns the label to scale 1 and
        // green, not to its starting color.
        TweenScale.Begin(this.gameObject, 0.3f, new Vector3(1.2f, 1.2f, 1));
        TweenColor.Begin(this.score.gameObject, 0.3f, Color.red);
        Invoke("StopAnim", 0.3f);
    }

    void StopAnim()
    {
        TweenScale.Begin(this.gameObject, 0.3f, Vector3.one);
        TweenColor.Begin(score.gameObject, 0.3f, Color.green);
    }
}
