/*
 * Drives the in-game HUD. Start sets the traffic difficulty globals for the current mode and shows
 * that mode's HUD. Event handlers swap the HUD for a result panel, or freeze time and open the
 * pause or item panel. Listeners are added in Awake and removed in OnDestroy. Closing a panel is
 * left to that panel; GetItemUI, for one, sets time back when it is disabled.
 */
using UnityEngine;

public class GamePlayUI : MonoBehaviour 
{

    public GameObject normalModel;
    public GameObject doubleLineModel;
    public GameObject timeModel;
    public GameObject funnyModel;
    public GameObject policeModel;
    public GameObject newbieModel;
    public GameObject multiplayerModel;

    public GameObject gameOver;
    public GameObject pause;
    public GameObject getItem;
    public GameObject friendResult;
    public GameObject muitlplayerResult;

    /// <summary>
    /// HUD root of the mode picked in Start; it is hidden when a game-over event arrives.
    /// </summary>
    private GameObject currentModel;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("GameOver", GameOver);
        GameEventHelper.dispatcher.addEventListener("multiplayer_gameover", MultiplayerGameOver);
        GameEventHelper.dispatcher.addEventListener("gameplay_skip", Click);
    }

	// Use this for initialization
	void Start () 
    {
        switch (GlobalVariable.currentModel)
        {
            case GameModel.Normal:
                GlobalVariable.carCountLevel = 1;
                GlobalVariable.carTurnDifficultyLevel = 1;
                currentModel = normalModel;
                AsyncImageDownload.CreateSingleton();
                break;
            case GameModel.DoubleLine:
                GlobalVariable.carCountLevel = 1;
                GlobalVariable.carTurnDifficultyLevel = 1;
                currentModel = doubleLineModel;
                break;
            case GameModel.Time:
                GlobalVariable.carCountLevel = 1;
                GlobalVariable.carTurnDifficultyLevel = 1;
                currentModel = timeModel;
                break;
            // Casual keeps whatever carCountLevel is already set and resets only the turn
            // difficulty.
            case GameModel.Casual:
                GlobalVariable.carTurnDifficultyLevel = 1;
                currentModel = funnyModel;
                break;
            case GameModel.Police:
                GlobalVariable.carCountLevel = 1;
                GlobalVariable.carTurnDifficultyLevel = 1;
                currentModel = policeModel;
                break;
            case GameModel.Newbie:
                // Newbie starts at higher levels than the other modes: 5 for car count and 8 for
                // turn difficulty.
                GlobalVariable.carCountLevel = 5;
                GlobalVariable.carTurnDifficultyLevel = 8;
                currentModel = newbieModel;
                break;
            // Multiplayer leaves both difficulty globals untouched.
            case GameModel.Multiplayer:
                currentModel = multiplayerModel;
                break;
            default:
                break;
        }

        currentModel.SetActive(true);

        AdMobInterface.RemoveBanner();
	}

    void Update()
    {
        // Escape pauses only outside the tutorial, before a crash and outside multiplayer.
        // BackEvent.Back() is evaluated last, so it is called only when those checks pass, and a
        // true result stops the pause.
        if (!GlobalVariable.isNewbie && !GlobalVariable.isCrash && GlobalVariable.currentModel != GameModel.Multiplayer && 
            Input.GetKeyDown(KeyCode.Escape) && !BackEvent.Back())
        {
            Pause();
        }
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("GameOver", GameOver);
        GameEventHelper.dispatcher.removeEventListener("multiplayer_gameover", MultiplayerGameOver);
        GameEventHelper.dispatcher.removeEventListener("gameplay_skip", Click);
    }

    private void GameOver(GameEvent gameEvent)
    {
        currentModel.SetActive(false);
        // A positive resultNum requests rank_score and shows the friend ranking instead of the
        // ordinary game-over panel.
        if (GlobalVariable.resultNum > 0)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("rank_score", null), this);
            friendResult.SetActive(true);
        }
        else
        {
            friendResult.SetActive(false); 
            gameOver.SetActive(true);
        }
    }

    private void MultiplayerGameOver(GameEvent gameEvent)
    {
        currentModel.SetActive(false);
        muitlplayerResult.SetActive(true);
    }

	public void Click(GameEvent gameEvent) 
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

        // Music and engine are paused on every call, even when the parameter opens no panel.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Pause"), this);
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("engine_sound", "Pause"), this);
        
        // eventParams must be non-null; its text picks the panel.
        switch (gameEvent.eventParams.ToString())
        {
            case "Pause":
                // Both panels freeze game time; GetItemUI sets it back to 1 when disabled.
                Time.timeScale = 0;
                pause.SetActive(true);  
                break;
            case "GetItem":
                Time.timeScale = 0;
                getItem.SetActive(true);  
                break;
            default:  
                break;  

        }
	}

    public void Pause()
    {
        // Sends Escape through the same path as a gameplay_skip event carrying "Pause".
        Click(new GameEvent("gameplay_skip", "Pause"));
    }
}
