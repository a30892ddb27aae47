/*
 * Drives the ranking result, in which the player's row passes friends one place at a time.
 * resultNum counts the places still to gain. Each AnimEnd lowers it, refreshes the friend row
 * through "rank_friend_change" and replays that row's pop-in. At zero it slides the player's row
 * instead, and it sends "rank_change" every time. Start freezes game time after one second, so the
 * tweens started here ignore the time scale.
 */
using UnityEngine;

public class RankVictorUI : MonoBehaviour
{
    public TweenPosition light;
    public GameObject title;
    public GameObject friendItem;
    public GameObject meItem;
    public GameObject lose;

    bool isStart;
    float startTime;

    void Start()
    {
        // Invoke runs on scaled time, so TimePause fires after one second of game time.
        Invoke("TimePause", 1);
        AnimCompleted();
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("rank_friend_change", null), this);
    }

    void Update()
    {
    }

    void AnimCompleted()
    {
        // Restarts the light sweep only when it is not already active and running.
        if (!light.isActiveAndEnabled)
        {
            light.ResetToBeginning();
            light.PlayForward();
        }
    }

    public void KoAnim()
    {
    }

    public void StartAnim()
    {
        // The lose marker is shown only while places remain to be gained.
        if (GlobalVariable.resultNum > 0)
        {
            lose.SetActive(true);
            lose.GetComponent<TweenScale>().ResetToBeginning();
            lose.GetComponent<TweenScale>().PlayForward();
        }
    }

    public void AnimEnd()
    {
        if (GlobalVariable.resultNum > 0)
        {
            // Example: resultNum 2 drops to 1 and the friend row shows the next friend; 1 drops to
            // 0 and the player's row slides.
            GlobalVariable.resultNum--;
        }
        if (GlobalVariable.resultNum > 0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("rank_friend_change", null), this);
            friendItem.transform.localScale = Vector3.zero;
            // The row starts at zero scale at a fixed spot and grows to full size over 0.3s.
            // ignoreTimeScale is set because TimePause has set timeScale to 0.
            friendItem.transform.localPosition=new Vector3(-95,100,0);
            friendItem.GetComponent<TweenPosition>().ResetToBeginning();
            lose.SetActive(false);
            TweenScale.Begin(friendItem, 0.3f, Vector3.one).ignoreTimeScale=true;
            AnimCompleted();
        }
        else
        {
            meItem.GetComponent<TweenPosition>().PlayForward();
        }
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("rank_change", null), this);
    }

    public void ResultOver()
    {
        title.SetActive(true);
        // A player not yet in the list is inserted at zero-based index myOilModeRank - 1.
        // Otherwise the list is re-sorted with the element type's own ordering.
        if (!GlobalVariable.oilMode.Contains(GlobalVariable.meModel))
        {
            GlobalVariable.oilMode.Insert(GlobalVariable.myOilModeRank - 1,GlobalVariable.meModel);
        }
        else
        {
            GlobalVariable.oilMode.Sort();
        }

        for (int i = 0; i < GlobalVariable.oilMode.Count; i++)
        {
            print("Rank==>" + i +"           score====>" +GlobalVariable.oilMode[i].score + "          user====>" + GlobalVariable.oilMode[i].user);
        }
    }

    public void Close()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("GameOver", null), this);
    }

    void TimePause()
    {
        // The guard sends the stop and pause sound events only when time is not already frozen.
        if (Time.timeScale!=0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Stop"), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Pause"), this);
            Time.timeScale = 0;
        }
    }
}
