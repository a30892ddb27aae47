/*
 * Progress bar and percentage label for the suspect's HP. "suspect_init" resets HP to 100, and
 * "suspect_hp" subtracts the parsed amount. Each hit that leaves HP at or below zero increments
 * num. At game over it writes num, and 700 coins per count, into GameOverUI.
 */
using UnityEngine;

public class SuspectHpUI : MonoBehaviour
{

    UIProgressBar hpProgress;
    UILabel numValue;
    float hpValue;
    float hpMax;
    int num;

    // Use this for initialization
    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("suspect_hp", ReductionSuspectHp);
        GameEventHelper.dispatcher.addEventListener("suspect_init", HpInit);
        GameEventHelper.dispatcher.addEventListener("GameOverData", GameOver);
    }
    void Start()
    {
        hpProgress = GetComponent<UIProgressBar>();
        numValue = transform.FindChild("Label").GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Init()
    {
        hpMax = 100;
        hpValue = hpMax;
        numValue.text = "100%";
        hpProgress.value = 1;
    }

    void HpInit(GameEvent gameEvent)
    {
        Init();
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("suspect_hp", ReductionSuspectHp);
        GameEventHelper.dispatcher.removeEventListener("suspect_init", HpInit);
        GameEventHelper.dispatcher.removeEventListener("GameOverData", GameOver);
    }

    void ReductionSuspectHp(GameEvent gameEvent)
    {
        int hp = int.Parse(gameEvent.eventParams.ToString());
        hpValue -= hp;
        // HP is clamped at zero. Until "suspect_init" resets it, every further hit increments num
        // again.
        if (hpValue <= 0)
        {
            hpValue = 0;
            num++;
        }
        hpProgress.value = hpValue / hpMax;
        // Example: 100 - 35 gives bar 0.65 and "65%". The cast truncates, so 33.9 shows "33%".
        numValue.text = ((int)((hpValue / hpMax) * 100)).ToString()+"%";
    }

    void GameOver(GameEvent gameEvent)
    {
        GameOverUI gameover = gameEvent.target as GameOverUI;
        gameover.suspect.text = num.ToString();
        // Example: 3 suspects give 2100.
        gameover.suspectMoney.text = Mathf.CeilToInt((int.Parse(gameover.suspect.text)) * 700).ToString();
    }
}
