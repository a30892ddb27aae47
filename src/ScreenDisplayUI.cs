/*
 * On "score_anim", spawns a floating number over the lane of the overtaken car and counts the
 * overtake. In Time and Police modes, every Constant.OVERTAKE_CAR-th overtake requests a rainbow
 * car and shows a localized tip. At game over it writes the count, and 3 coins per overtake, into
 * GameOverUI.
 */
using UnityEngine;

public class ScreenDisplayUI : MonoBehaviour
{

    public GameObject NumTips;
    int overTakeCount;
    /// <summary>
    /// UI x position for each lane. ObstacleCarAI.roadway is 1-based, so lane 1 maps to -300 and
    /// lane 4 to 280.
    /// </summary>
    float[] uiRoadway = new float[] { -300, -120, 120, 280 };

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("score_anim", ScoreAnim);
        GameEventHelper.dispatcher.addEventListener("GameOverData", GameOver);
    }

    void Start()
    {
        overTakeCount = 0;
    }

    // Update is called once per frame
    void Update()
    {


    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("score_anim", ScoreAnim);
        GameEventHelper.dispatcher.removeEventListener("GameOverData", GameOver);
    }

    void ScoreAnim(GameEvent gameEvent)
    {
        // The event target must be a Transform that carries ObstacleCarAI.
        Transform PoliceCar = gameEvent.target as Transform;
        ObstacleCarAI policeAI = PoliceCar.GetComponent<ObstacleCarAI>();
        Vector3 postion = new Vector3(uiRoadway[policeAI.roadway - 1], -80, 0);
        GameObject go = Instantiate(NumTips);
        go.transform.parent = this.transform;
        go.transform.localPosition = postion;
        // The tween's start is set to the spawn point, so the tip animates away from the lane it
        // appeared in.
        go.GetComponent<TweenPosition>().from = postion;
        go.GetComponent<NumTipsUI>().ShowUI(gameEvent.eventParams.ToString(), string.Empty);
        overTakeCount++;
        if (GlobalVariable.currentModel==GameModel.Time || GlobalVariable.currentModel == GameModel.Police)
        {
            // Fires on each count that is a multiple of OVERTAKE_CAR.
            if (overTakeCount % Constant.OVERTAKE_CAR == 0)
            {
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("create_rainbow_car", null), this);
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("message_tips", Localization.Get("GamePlayTip_Appear")), "Item");
            }
        }
    }

    void GameOver(GameEvent gameEvent)
    {
        GameOverUI gameover = gameEvent.target as GameOverUI;
        gameover.overTake.text = overTakeCount.ToString();
        // Example: 7 overtakes give 21.
        gameover.overTakeMoney.text = (overTakeCount*3).ToString();
    }
}
