/*
 * Shows the local player's slot in the multiplayer lobby and copies the player's score, name and
 * car into slot 3 of the shared playerAIArray, where slots 0 to 2 hold the three computer rows.
 * Init runs 0.1 s after each enable and asks for the change-name dialog when no name is set.
 * Refresh re-applies the name after it changes, and the ready and cancel events swap the status
 * sprite.
 */
using UnityEngine;

public class MePlayerUI : MonoBehaviour {

    public UILabel name;
    public UILabel score;
    public UISprite car;
    public UISprite level;
    public UISprite status;

	// Use this for initialization
	void Awake () {
        GameEventHelper.dispatcher.addEventListener("multiplayer_refresh", Refresh);
        GameEventHelper.dispatcher.addEventListener("multiplayer_player_ready", PlayerReady);
        GameEventHelper.dispatcher.addEventListener("multiplayer_player_cancel", PlayerCancel);

	}
	
	void Start () {
	}

    void Update()
    { }

    void OnEnable()
    {
        Invoke("Init", .1f);
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("multiplayer_refresh", Refresh);
        GameEventHelper.dispatcher.removeEventListener("multiplayer_player_ready", PlayerReady);
        GameEventHelper.dispatcher.removeEventListener("multiplayer_player_cancel", PlayerCancel);
    }

    //Initialize the user info
    private void Init()
    {
        name.text = GlobalVariable.mutliplayerName;
        score.text = GlobalVariable.mutliplayerScore.ToString();
        level.spriteName = GameDataManger.GetCreditLevel(GlobalVariable.mutliplayerScore);
        // Car sprites are one-based here: a carIndex of 0 shows "car_1".
        car.spriteName = "car_" + (GlobalVariable.carIndex + 1);

        //Set username
        if (GlobalVariable.mutliplayerName.Length <= 0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "changeName"), this);
        }
        // Runs even when the name is still empty, so slot 3 can hold an empty name until Refresh
        // writes one.
        DataCreate(GlobalVariable.playerAI);
    }

    //Upload the player's info
    private void DataCreate(MultiplayerModel player)
    {
        player.score = GlobalVariable.mutliplayerScore;
        player.user = GlobalVariable.mutliplayerName;
        player.carIndex = GlobalVariable.carIndex;

        // The same playerAI object is reused and stored on every enable.
        GlobalVariable.playerAIArray[3] = player;
    }

    public void ShowChangeNameDialog()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "changeName"), this);
    }

    private void Refresh(GameEvent gameEvent)
    {
        name.text = GlobalVariable.mutliplayerName;
        // Only the name is copied again; the score and car keep the values Init wrote.
        GlobalVariable.playerAI.user = GlobalVariable.mutliplayerName;
        GlobalVariable.playerAIArray[3] = GlobalVariable.playerAI;
    }

    //Set the ready status
    private void PlayerReady(GameEvent gameEvent)
    {
        name.text = GlobalVariable.mutliplayerName;
        // The sprite name comes from the localization table, so the ready badge can differ by
        // language.
        status.spriteName = Localization.Get("Multiplayer_ready");
    }

    //Whether to cancel ready
    private void PlayerCancel(GameEvent gameEvent)
    {
        status.spriteName = "mp_wh";
    }
}
