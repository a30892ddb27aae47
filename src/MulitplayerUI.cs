/*
 * Runs the multiplayer lobby. It counts ready signals from the player's button and from the
 * opponent slots, and once three are in it starts a countdown that either launches the game or
 * kicks whoever is not ready. readyValue holds the count, and isReady says whether the player has
 * readied, which also blocks leaving through Back. Each enable resets the count, hides the
 * countdown and shuffles the shared start positions; leaving fades through the black overlay back
 * to the carport.
 */
using UnityEngine;
using System.Collections;

public class MulitplayerUI : MonoBehaviour {

    public GameObject cdTime;
    public GameObject carport;
    public GameObject black;
    public UIButton ready;
    public MulitplayerItemUI[] aiPlayer;
    private UILabel time;
    private int readyValue;
    private float tempTime;
    private bool isReady = false;
    private bool isOtherReady = false;

	// Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("multiplayer_ready", Ready);
        GameEventHelper.dispatcher.addEventListener("multiplayer_cancel", Cancel);
    }

	void Start () {
        time = cdTime.transform.FindChild("Time").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // Re-enables the ready button that an earlier BtnReady disabled.
        if (isReady)
        {
            ready.isEnabled = true;
            isReady = false;
        }

        readyValue = 0;
        cdTime.SetActive(false);

        //Register back event
        BackEvent.Register(Back);

        //The position was sorted
        RandomArray();
    }

    void OnDisable()
    {
        //Unregister back event
        BackEvent.UnRegister(Back);
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("multiplayer_ready", Ready);
        GameEventHelper.dispatcher.removeEventListener("multiplayer_cancel", Cancel);
    }

    private void Ready(GameEvent gameEvent)
    {
        readyValue++;
        CheckStatus();
    }

    private void Cancel(GameEvent gameEvent)
    {
        // Only the flag is cleared; the ready count and the button are left as they are.
        isReady = false;
    }

    //Click event of ready
    public void BtnReady()
    {
        ready.isEnabled = false;
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("multiplayer_player_ready", null), this);
        readyValue ++;
        isReady = true;
        CheckStatus();
    }

    //Whether at least 3 players are ready
    private void CheckStatus()
    {
        // More than 2 means at least three of the four participants are ready. Each further ready
        // restarts the countdown at 10, and cancelling first keeps a single repeating timer.
        if (readyValue > 2)
        {
            cdTime.SetActive(true);
            tempTime = 10;
            CancelInvoke("CDTimeRever");
            InvokeRepeating("CDTimeRever", 0, 1);
        }
    }

    //CD time handle
    private void CDTimeRever()
    {
        // Called once a second from the start: it shows 10 down to 0, and on the twelfth call,
        // with tempTime at -1, it decides.
        if (tempTime < 0)
        {
            // Exactly three ready means one participant is missing; four or more launches the
            // multiplayer game through "homepage_skip" with "Play".
            if (readyValue < 4 && readyValue > 2)
            {
                GetPlayerStatus();
                CancelInvoke("CDTimeRever");
            }
            else
            {
                GlobalVariable.currentModel = GameModel.Multiplayer;
                GameEventHelper.dispatcher.dispatchEvent(new GameEvent("homepage_skip", "Play"), this);
                CancelInvoke("CDTimeRever");
            }
        }
        else
        {
            time.text = tempTime.ToString();
            tempTime--;
        }
    }

    //Check the AI status
    private void GetPlayerStatus()
    {
        if (!isReady)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("close_dialog", null), this);
            // Back runs before Kick is scheduled, so its CancelInvoke("Kick") does not stop this
            // dialog; isReady is false here, so Back does leave.
            Back();
            Invoke("Kick", 1);
            return;
        }
       
        for (int i = 0; i < aiPlayer.Length; i++)
        {
            // Kicked slots refill and ready again, and their "multiplayer_ready" events raise
            // readyValue to 4 and restart the countdown, which then launches the game.
            if (!aiPlayer[i].GetReadyStatus())
            {
                aiPlayer[i].KickPlayer();
            }
        }

        cdTime.SetActive(false);
    }

    //Kick the player
    private void Kick()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "kick"), this);
    }

    private void Back()
    {
        // A player who has readied cannot leave; only a tip is shown.
        if (isReady)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", Localization.Get("Multiplyaer_noExit")), "GameOver");
            return;
        }
        // Keeps a running countdown or a pending kick from firing after the lobby closes.
        CancelInvoke("CDTimeRever");
        CancelInvoke("Kick");
        // The fade runs on the overlay, which stays active to its end: closing this screen stops
        // its own coroutines.
        black.SetActive(true);
        black.GetComponent<UIWidget>().StartCoroutine(Close());
    }

    private IEnumerator Close()
    {
        black.SetActive(true);
        TweenAlpha.Begin(black, .5f, 1);
        yield return new WaitForSeconds(.5f);
        gameObject.SetActive(false);
        carport.SetActive(true);
        TweenAlpha.Begin(black, .5f, 0);
        yield return new WaitForSeconds(.5f);
        black.SetActive(false);
    }

    //RandomArray
    private void RandomArray()
    {
        System.Random ran = new System.Random();

        for (int i = 0; i < GlobalVariable.multiplayerInitPostionX.Length; i++)
        {
            // Each pass swaps two different positions, one pass per array entry; the inner loop
            // needs at least two entries to end.
            int RandKey = ran.Next(0, GlobalVariable.multiplayerInitPostionX.Length);
            int RandValue;
            do
            {
                RandValue = ran.Next(0, GlobalVariable.multiplayerInitPostionX.Length);
            } while (RandValue == RandKey);

            int temp = GlobalVariable.multiplayerInitPostionX[RandKey];
            GlobalVariable.multiplayerInitPostionX[RandKey] = GlobalVariable.multiplayerInitPostionX[RandValue];
            GlobalVariable.multiplayerInitPostionX[RandValue] = temp;
        }
    }
}
