/*
 * Runs the nitrous gauge as a three-state machine in isCD: 0 charges while speed is above 25, 1 is
 * full and waiting, 2 drains while nitrous burns. StartN2o requests a boost and hides the full
 * sprites but leaves isCD at 1. The drain begins only when an n2o_progress event arrives; when it
 * ends, stop_n2o is sent and charging resumes. While GlobalVariable.isItemN2o is set, both the
 * gauge and StartN2o do nothing.
 */
using UnityEngine;

public class N2oProgressUI : MonoBehaviour
{
    private UIProgressBar n2o;
    private float n2oCD;
    private float n2oDurtion;
    private int isCD;
    /// <summary>
    /// Seconds charged in state 0; seconds of boost left in state 2.
    /// </summary>
    private float tempValue;
    private UISprite thumb;
    private UISprite defaultBg;
    private UISprite full;
    private UISprite fullBtn;
    private UIButton n2oButton;

    void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("n2o_progress", SuperN2o);
    }

    // Use this for initialization
    void Start()
    {
        n2o = GetComponent<UIProgressBar>();
        thumb = transform.FindChild("Thumb").GetComponent<UISprite>();
        defaultBg = transform.FindChild("Foreground").GetComponent<UISprite>();
        full = transform.FindChild("Full").GetComponent<UISprite>();
        fullBtn = transform.FindChild("FullBtn").GetComponent<UISprite>();
        n2oButton = transform.parent.FindChild("N2oStart").GetComponent<UIButton>();

        n2oCD = CarConfig.carPropertys[GlobalVariable.carIndex].n2oCD;
        // Upgrades shorten the charge and lengthen the boost; a charge of 10 - 2 × 1.5 takes 7 s.
        n2oCD -= GlobalVariable.currentCarModel.n2oLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oCDtime;
        n2oDurtion = CarConfig.carPropertys[GlobalVariable.carIndex].n2oDuration;
        n2oDurtion += GlobalVariable.currentCarModel.n2oLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oDuration;
        // The start button stays off until the first full charge.
        n2oButton.isEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("n2o_progress", SuperN2o);
    }

    void FixedUpdate()
    {
        if (GlobalVariable.isItemN2o)
        {
            return;
        }
        switch (isCD)
        {
            case 0:
                if (CarControl.currentSpeed > 25)
                {
                    // Charging counts fixed-step seconds above speed 25; driving slower pauses the
                    // charge but keeps it.
                    tempValue += Time.deltaTime;
                    if (tempValue >= n2oCD)
                    {
                        // The full charge is replaced by the boost length, which state 2 counts
                        // down.
                        tempValue = n2oDurtion;
                        isCD = 1;
                        thumb.enabled = false;
                        defaultBg.enabled = false;
                        full.enabled = true;
                        fullBtn.enabled = true;
                        n2oButton.isEnabled = true;
                    }
                    n2o.value = tempValue / n2oCD;
                }
                break;
            case 1:
                n2o.value = 1;
                break;
            case 2:
                tempValue -= Time.deltaTime;
                if (tempValue <= 0)
                {
                    tempValue = 0;
                    isCD = 0;
                    thumb.enabled = true;
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("stop_n2o", null), this);
                }
                // Fraction of boost left; 1.5 s of 3 shows half.
                n2o.value = tempValue / n2oDurtion;
                break;
            default:
                break;
        }
    }


    public void StartN2o()
    {
        if (GlobalVariable.isItemN2o)
        {
            return;
        }
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("start_n2o", null), this);
        n2oButton.isEnabled = false;
        defaultBg.enabled = true;
        full.enabled = false;
        fullBtn.enabled = false;
    }

    private void SuperN2o(GameEvent gameEvnet)
    {
        isCD = 2;
    }
}
