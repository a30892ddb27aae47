/*
 * Keeps the car's health bar and a trailing damage bar. ReductionHp lowers health at once, based
 * on speed and obstacle type, and adds the damage to a pending total. Half a second later,
 * FixedUpdate grows the trailing bar toward that total at 100 points per second. RecoveryHp heals
 * by a third or to full and takes the heal out of the trailing totals. Reaching zero health marks
 * the run as crashed.
 */
using UnityEngine;

public class HpProgressUI : MonoBehaviour
{
    private UIProgressBar hp;
    private UISprite tempHp;
    private UILabel numValue;

    private float hpValue;
    private float hpMax;
    /// <summary>
    /// Damage the trailing bar already shows, counted from full health.
    /// </summary>
    private float hpTempErrorValue;
    /// <summary>
    /// Damage the trailing bar is moving toward.
    /// </summary>
    private float hpTempChange;

    private bool isHpTempStatus;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("recovery_hp", RecoveryHp);
        GameEventHelper.dispatcher.addEventListener("item_recovery", ItemRecovery);
        GameEventHelper.dispatcher.addEventListener("reduction_hp", ReductionHp);
    }

    // Use this for initialization
    void Start()
    {
        hp = GetComponent<UIProgressBar>();
        tempHp = transform.FindChild("HpTemp").GetComponent<UISprite>();
        numValue = transform.FindChild("Label").GetComponent<UILabel>();

        // Max health is the base plus the hpLevel upgrades; 200 + 3 × 20 gives 260.
        hpMax = CarConfig.carPropertys[GlobalVariable.carIndex].hp;
        hpMax += GlobalVariable.currentCarModel.hpLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHp;
        tempHp.fillAmount = 1;

        hpValue = hpMax;
        numValue.text = hpValue + "/" + hpMax;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (isHpTempStatus)
        {
            hpTempErrorValue += Time.deltaTime * 100;
            if (hpTempErrorValue >= hpTempChange)
            {
                // The clamp stops the trail at its target; with hpMax 200 and 50 pending, the fill
                // settles at 0.75.
                hpTempErrorValue = hpTempChange;
                isHpTempStatus = false;
            }
            tempHp.fillAmount = (hpMax - hpTempErrorValue) / hpMax;
        }
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("recovery_hp", RecoveryHp);
        GameEventHelper.dispatcher.removeEventListener("item_recovery", ItemRecovery);
        GameEventHelper.dispatcher.removeEventListener("reduction_hp", ReductionHp);
    }

    public void HpTempChange()
    {
    }

    private void ChangeHpTemp()
    {
        isHpTempStatus = true;
    }

    private void ItemRecovery(GameEvent gameEvent)
    {
        // A health item used at full health is refused and not consumed.
        if (hpValue == hpMax)
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", null), Localization.Get("GamePlayTip_HpFull"));
        }
        else
        {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "HealthAndOil"), this);
            // RecoveryHp treats any parameter other than "Small" as a full heal.
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("recovery_hp", "Full"), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("item_consume", null), this);
        }
    }

    private void RecoveryHp(GameEvent gameEvent)
    {
        float changeValue = 0;

        // == on object operands compares references, so only the interned literal "Small" matches,
        // not an equal string built at run time.
        if (gameEvent.eventParams == (object)"Small")
        {
            // A third of max, rounded up: hpMax 250 gives 84.
            changeValue = Mathf.CeilToInt(hpMax / 3);
            hpValue += changeValue;
            if (hpValue > hpMax)
            {
                hpValue = hpMax;
            }
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", Mathf.CeilToInt(hpMax / 3).ToString()), "HpAdd");
        }
        else
        {
            hpValue = hpMax;
            // changeValue is still 0 here, so this branch just fills health.
            hpValue += changeValue;
            if (hpValue > hpMax)
            {
                hpValue = hpMax;
            }
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", hpMax.ToString()), "HpAdd");
        }

        hp.value = hpValue / hpMax;

        // Pulls the trailing totals back by the heal, so the trail does not run past the new
        // health.
        hpTempChange -= changeValue;
        hpTempErrorValue -= changeValue;

        if (hpValue == hpMax)
        {
            hpTempChange = 0;
            hpTempErrorValue = 0;
        }

        tempHp.fillAmount = hpValue / hpMax;
        numValue.text = hpValue + "/" + hpMax;
    }

    private void ReductionHp(GameEvent gameEvent)
    {
        int changeValue = 0;

        if (gameEvent.eventParams == (object)"Car")
        {
            // The cast applies before the multiply, so speed 20.7 gives 60 plus -5 to 5; the int
            // Random.Range excludes 6.
            changeValue = (int)CarControl.currentSpeed * 3 + Random.Range(-5,6);
        }
        else if (gameEvent.eventParams == (object)"Wall")
        {
            // Here the product is cast, so speed 20.7 gives 134 plus -5 to 5.
            changeValue = (int)(CarControl.currentSpeed * 6.5f) + Random.Range(-5, 6);
        }
        else if (gameEvent.eventParams == (object)"SmallBlock")
        {
            changeValue = (int)CarControl.currentSpeed * 4 + Random.Range(-5, 6);
        }
        else if (gameEvent.eventParams == (object)"BigBlock")
        {
            // BigBlock has no random part. An unknown parameter deals 0 damage but still shows a
            // tip and schedules the trail.
            changeValue = (int)CarControl.currentSpeed * 10;
        }
        // A slow bump can draw a negative random part; a hit never heals.
        if (changeValue < 0)
        {
            changeValue = 0;
        }

        hpValue -= changeValue;
        hpTempChange += changeValue;
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("car_info_tips", changeValue.ToString()), "HpReduce");
        if (hpValue <= 0)
        {
            hpValue = 0;
            // 1 marks a health loss; OilProgressUI sets 0 when fuel runs out.
            GlobalVariable.gameoverValue = 1;
            GlobalVariable.isCrash = true;
        }

        hp.value = hpValue / hpMax;
        numValue.text = hpValue + "/" + hpMax;

        // The trail waits 0.5 s of game time before it moves.
        Invoke("ChangeHpTemp", 0.5f);
    }
}
