/*
 * Fuel gauge that drains one unit per second of game time until it is empty or the car crashes.
 * Running dry sets gameoverValue to 0 and flags the crash once. oil_change events refill a third
 * of the tank or fill it completely.
 */
using UnityEngine;

public class OilProgressUI : MonoBehaviour
{
    private UIProgressBar oil;
    private UILabel numValue;

    private float oilValue;
    private float oilMax;

    private bool isFirst = true;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("oil_change", OnChangeHandler);
    }

    // Use this for initialization
    void Start()
    {
        oil = GetComponent<UIProgressBar>();
        numValue = transform.FindChild("Label").GetComponent<UILabel>();

        // Capacity is the base plus the oilLevel upgrades; 60 + 2 × 10 gives 80.
        oilMax = CarConfig.carPropertys[GlobalVariable.carIndex].oil;
        oilMax += GlobalVariable.currentCarModel.oilLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOil;
        oilValue = oilMax;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (!GlobalVariable.isCrash && oilValue > 0)
        {
            oilValue -= Time.deltaTime;
            oil.value = oilValue / oilMax;
            // The percentage is truncated: 44.9 of 60 shows 74%.
            numValue.text = (int)(oilValue / oilMax * 100) + "%";
            if (oilValue <= 0)
            {
                oilValue = 0;
                // isFirst keeps the game-over flags from being set more than once.
                if (isFirst)
                {
                    GlobalVariable.gameoverValue = 0;
                    GlobalVariable.isCrash = true;
                    isFirst = false;
                }
            }
        }
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("oil_change", OnChangeHandler);
    }

    private void OnChangeHandler(GameEvent gameEvent)
    {
        // The comparison is by reference, so only the interned literal "Small" matches. It adds a
        // third of capacity rounded up, capped at full; a capacity of 80 gives 27.
        if (gameEvent.eventParams == (object)"Small")
        {
            oilValue += Mathf.CeilToInt(oilMax / 3);
            if (oilValue > oilMax)
            {
                oilValue = oilMax;
            }
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", Mathf.CeilToInt(oilMax / 3).ToString()), "OilAdd");
        }
        else
        {
            // Any other parameter fills the tank.
            oilValue = oilMax;
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", oilMax.ToString()), "OilAdd");
        }

    }
}
