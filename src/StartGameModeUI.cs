/*
 * On "GameStart", slides four HUD panels to their local origin and, outside Multiplayer, scales
 * the button in. After two seconds of scaled time it asks the background music to play. On
 * "item_gold_add" it grants random gold, saves the player and shows a tip.
 */
using UnityEngine;

public class StartGameModeUI : MonoBehaviour
{
    public GameObject left, right, leftBottom, rightBottom, btn;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("GameStart", GameStart);
        GameEventHelper.dispatcher.addEventListener("item_gold_add", AddGold);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("GameStart", GameStart);
        GameEventHelper.dispatcher.removeEventListener("item_gold_add", AddGold);
    }

    void GameStart(GameEvent gameEvent)
    {
        TweenPosition.Begin(left, 0.4f, Vector3.zero);
        TweenPosition.Begin(right, 0.4f, Vector3.zero);
        TweenPosition.Begin(leftBottom, 0.4f, Vector3.zero);
        TweenPosition.Begin(rightBottom, 0.4f, Vector3.zero);
        if (GlobalVariable.currentModel != GameModel.Multiplayer)
        {
            TweenScale.Begin(btn, 0.4f, Vector3.one);
        }
        Invoke("PlayBgm", 2f);
    }

    void AddGold(GameEvent gameEvent)
    {
        // The integer Random.Range excludes its upper bound, so each pickup grants 1 or 2 gold.
        int index = Random.Range(1, 3);
        GlobalVariable.player.gold += index;
        // The player model is saved on every pickup.
        GameDataManger.SetPlayerModel();
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", index.ToString()), "Gold");
    }

    void PlayBgm()
    {
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("bgm_status", "Play"), this);
    }
}
