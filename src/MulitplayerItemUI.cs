/*
 * Acts as one computer-controlled opponent slot in the multiplayer lobby, numbered by playerIndex
 * 1 to 3. After a random 2 to 4 second wait, Init invents a name, score, car and level near the
 * player's own score, stores them in playerAIArray slot playerIndex - 1, and schedules Ready.
 * Ready raises "multiplayer_ready" for MulitplayerUI to count. Clear, KickPlayer and OnDisable
 * cancel or reset the pending calls, while isComeIn and isReady record whether the slot is filled
 * and whether it has readied.
 */
using UnityEngine;

public class MulitplayerItemUI : MonoBehaviour {

    public UILabel user;
    public UILabel score;
    public UILabel scoreText;
    public UILabel waiting;
    public UISprite level;
    public UISprite car;
    public UISprite status;
    public UISprite wait;
    public int playerIndex;
    private int scoreValue;
    private int carIndex;
    private string username;
    private bool isReady;
    private bool isComeIn;

	void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("multiplayer_ai_jion", AIJion);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnEnable()
    {
        Clear();
        // A player with no name yet gets no opponents here; "multiplayer_ai_jion" can start them
        // later through AIJion.
        if (GlobalVariable.mutliplayerName.Length > 0)
        {
            waiting.text = Localization.Get("Multiplayer_waitPlayer");
            wait.enabled = true;
            // Random.Range with ints excludes the top value, so the wait is 2, 3 or 4 seconds.
            Invoke("Init", Random.Range(2, 5));
        }
    }

    void OnDisable()
    {
        // Keeps a hidden slot from filling or readying later.
        CancelInvoke("Init");
        CancelInvoke("Ready");
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("multiplayer_ai_jion", AIJion);
    }

    public bool GetReadyStatus()
    {
        return isReady;
    }

    //Initialize the player
    private void Init()
    {
        isComeIn = true;
        waiting.text = string.Empty;
        wait.enabled = false;

        // For example, at a player score of 250 the offset runs from -40 to 39, giving 210 to 289;
        // at a score of 10, an offset of -20 gives -10, which is clamped to 0.
        scoreValue = GlobalVariable.mutliplayerScore + GetRandomValue();
        if (scoreValue < 0)
        {
            scoreValue = 0;
        }

        score.text = scoreValue + string.Empty;
        scoreText.text = Localization.Get("Multiplayer_credit");
        username = GameDataManger.GetCreditUser();
        carIndex = GameDataManger.GetCreditCar(scoreValue);
        level.spriteName = GameDataManger.GetCreditLevel(scoreValue);
        user.text = username;
        car.spriteName = "car_" + carIndex;

        //Whether the player is ready
        status.spriteName = "mp_wh";
        // playerIndex 1, 2 and 3 fill array slots 0, 1 and 2; any other index stores nothing.
        switch (playerIndex)
        {
            case 1:
                DataCreate(GlobalVariable.playerAI1, 0);
                break;
            case 2:
                DataCreate(GlobalVariable.playerAI2, 1);
                break;
            case 3:
                DataCreate(GlobalVariable.playerAI3, 2);
                break;
        }
        int value = Random.Range(0, 100);
        // Values 96 to 99 come up 4 times in 100 and delay the ready by 30 to 59 seconds, well
        // past the lobby's roughly 11-second countdown, so such an opponent can still be unready
        // when it ends. Otherwise it readies after 1 to 4 seconds.
        if (value > 95)
        {
            Invoke("Ready", Random.Range(30, 60));
        }
        else
        {
            Invoke("Ready", Random.Range(1, 5));
        }
    }

    //Clear info
    private void Clear()
    {
        user.text = string.Empty;
        score.text = string.Empty;
        scoreText.text = string.Empty;
        level.spriteName = string.Empty;
        car.spriteName = string.Empty;
        status.spriteName = string.Empty;
        waiting.text = string.Empty;
        wait.enabled = false;
        // An emptied slot has no one in it, ready or not.
        isReady = false;
        isComeIn = false;
    }

    //To ready
    private void Ready()
    {
        status.spriteName = Localization.Get("Multiplayer_ready");
        isReady = true;
        // MulitplayerUI adds one to its ready count for every such event.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("multiplayer_ready", null), this);
    }

    //Upload player data
    private void DataCreate(MultiplayerModel player, int index)
    {
        player.score = scoreValue;
        player.user = username;
        player.carIndex = carIndex;

        // Overwrites the fields of the shared player object passed in and then stores that object
        // in the array.
        GlobalVariable.playerAIArray[index] = player;
    }

    public void KickPlayer()
    {
        // A ready still pending would otherwise come from the emptied slot.
        CancelInvoke("Ready");
        Clear();
        waiting.text = Localization.Get("Multiplayer_waitPlayer");
        wait.enabled = true;
        // The emptied slot refills with a new opponent after 2 to 4 seconds.
        Invoke("Init", Random.Range(2, 5));
    }

    private void AIJion(GameEvent gameEvent)
    {
        // Only a slot that is empty and not ready starts joining, so the event never replaces a
        // seated opponent.
        if (!isReady && !isComeIn)
        {
            waiting.text = Localization.Get("Multiplayer_waitPlayer");
            wait.enabled = true;
            Invoke("Init", Random.Range(2, 5));
        }
    }

    private int GetRandomValue()
    {
        int value = 0;

        // The spread widens with the player's score, from -20..19 at 100 or less up to -100..99 at
        // 1500 or more, since each upper bound is exclusive.
        if (GlobalVariable.mutliplayerScore <= 100)
        {
            value = Random.Range(-20, 20);
        }
        else if(GlobalVariable.mutliplayerScore > 100 && GlobalVariable.mutliplayerScore < 300)
        {
            value = Random.Range(-40, 40);
        }
        else if (GlobalVariable.mutliplayerScore >= 300 && GlobalVariable.mutliplayerScore < 600)
        {
            value = Random.Range(-50, 50);
        }
        else if (GlobalVariable.mutliplayerScore >= 600 && GlobalVariable.mutliplayerScore < 1000)
        {
            value = Random.Range(-70, 70);
        }
        else if (GlobalVariable.mutliplayerScore >= 1000 && GlobalVariable.mutliplayerScore < 1500)
        {
            value = Random.Range(-90, 90);
        }
        else
        {
            value = Random.Range(-100, 100);
        }

        return value;
    }
}
