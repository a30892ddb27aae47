/*
 * Shows the stats of the car at GlobalVariable.carIndex as labels and progress bars, adds a
 * preview of the next upgrade step, and picks between the unlock and start buttons. Listeners for
 * three dispatcher events are added in Awake and removed in OnDestroy. "carport_upgrade" reruns
 * Init, "carport_attr" fills the preview for one named part, and "carport_attr_close" clears every
 * preview. All values come from the shared CarConfig table and GlobalVariable.currentCarModel, so
 * both must refer to the same car before any handler runs.
 */
using UnityEngine;

/// <summary>
/// Car Attribute UI.
/// </summary>
public class CarAttrUI : MonoBehaviour
{
    public UILabel speed;
    public UILabel acceleration;
    public UILabel brake;
    public UILabel tank;
    public UILabel hp;

    public UIProgressBar speedbar;
    public UIProgressBar accelerationBar;
    public UIProgressBar brakeBar;
    public UIProgressBar tankBar;
    public UIProgressBar hpBar;

    public UISprite speedUpdate;
    public UISprite accelerationUpdate;
    public UISprite brakeUpdate;
    public UISprite tankUpdate;
    public UISprite hpUpdate;

    public GameObject unlockBtn;
    public GameObject startBtn;

    /// <summary>
    /// Each total is the base value from CarConfig plus the part's level times its per-level step,
    /// recomputed on every Init.
    /// </summary>
    private float speedValue;
    private float accelerationValue;
    private float brakeValue;
    private float tankValue;
    private float hpValue;

    private void Awake()
    {
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpGrade);
        GameEventHelper.dispatcher.addEventListener("carport_attr", UpGradeAttr);
        GameEventHelper.dispatcher.addEventListener("carport_attr_close", UpGradeAttrClose);
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpGrade);
        GameEventHelper.dispatcher.removeEventListener("carport_attr", UpGradeAttr);
        GameEventHelper.dispatcher.removeEventListener("carport_attr_close", UpGradeAttrClose);
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    void Init()
    {
        // Speed and acceleration grow with engineLevel, and brake grows with tyreLevel. Example:
        // maxSpeed 10, upGradeSpeed 2 and engineLevel 3 give a speedValue of 16.
        speedValue = CarConfig.carPropertys[GlobalVariable.carIndex].maxSpeed + GlobalVariable.currentCarModel.engineLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeSpeed;
        accelerationValue = CarConfig.carPropertys[GlobalVariable.carIndex].acceleration + GlobalVariable.currentCarModel.engineLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeAcceleration;
        brakeValue = CarConfig.carPropertys[GlobalVariable.carIndex].deceleration + GlobalVariable.currentCarModel.tyreLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradedeceleration;
        tankValue = CarConfig.carPropertys[GlobalVariable.carIndex].oil + GlobalVariable.currentCarModel.oilLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOil;
        hpValue = CarConfig.carPropertys[GlobalVariable.carIndex].hp + GlobalVariable.currentCarModel.hpLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHp;

        // Labels use display scales. A speed of 16 shows as 64. An acceleration of 2.31 becomes
        // 46.2, and CeilToInt rounds it up to 47. Brake is multiplied by 10 and rounded up, while
        // tank and hp are shown as they are.
        speed.text = (speedValue * 4) + "";
        acceleration.text = Mathf.CeilToInt(accelerationValue * 20) + "";
        brake.text = Mathf.CeilToInt(brakeValue * 10) + "";
        tank.text = tankValue + "";
        hp.text = hpValue + "";

        // Each bar divides by a fixed full-scale value, so speedValue 16 gives 16/80 = 0.2 and a
        // speed of 80 fills the bar. UpGradeAttr uses the same divisors, so its preview lines up
        // with these bars.
        speedbar.value = speedValue / 80;
        accelerationBar.value = accelerationValue / 10;
        brakeBar.value = brakeValue / 10;
        tankBar.value = tankValue / 300;
        hpBar.value = hpValue / 1500;

        // Status 0 is the state in which the unlock button is offered. CarPortUI.Unlock sets it to
        // 1, after which the start button shows instead.
        if (GlobalVariable.currentCarModel.status == 0)
        {
            unlockBtn.SetActive(true);
            startBtn.SetActive(false);

            // The price text and currency icon sit on child objects found by name, so the lookup
            // fails if MoneyBg, Label or Icon is renamed in the scene.
            unlockBtn.transform.FindChild("MoneyBg").FindChild("Label").GetComponent<UILabel>().text = "x" + CarConfig.carPropertys[GlobalVariable.carIndex].unlockPrice;
            unlockBtn.transform.FindChild("MoneyBg").FindChild("Icon").GetComponent<UISprite>().spriteName = CarConfig.carPropertys[GlobalVariable.carIndex].unlockMoney == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
        }
        else
        {
            unlockBtn.SetActive(false);
            startBtn.SetActive(true);
        }
    }

    private void UpGrade(GameEvent gameEvent)
    {
        Init();
    }

    private void UpGradeAttr(GameEvent gameEvent)
    {
        // The event parameter names the part being inspected. Only "Hp", "Engin", "Tyres" and
        // "Tank" match a case; any other string changes nothing.
        string attr = gameEvent.eventParams.ToString();

        // A car with status 0 gets no upgrade preview: all five sprites are emptied and the method
        // stops.
        if (GlobalVariable.currentCarModel.status == 0)
        {
            hpUpdate.fillAmount = 0;
            speedUpdate.fillAmount = 0;
            accelerationUpdate.fillAmount = 0;
            brakeUpdate.fillAmount = 0;
            tankUpdate.fillAmount = 0;

            return;
        }

        switch (attr)
        {
            case "Hp":
                // The preview is the value one level up, on the bar's scale. Once the level
                // reaches the length of the part's increment array, there is no next level and the
                // sprite is left as it is.
                if (GlobalVariable.currentCarModel.hpLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc.Length)
                {
                    hpUpdate.fillAmount = (CarConfig.carPropertys[GlobalVariable.carIndex].hp + (GlobalVariable.currentCarModel.hpLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHp) / 1500;
                }
                break;
            case "Engin":
                if (GlobalVariable.currentCarModel.engineLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc.Length)
                {
                    // One engine level raises both speed and acceleration, so both previews move
                    // together.
                    speedUpdate.fillAmount = (CarConfig.carPropertys[GlobalVariable.carIndex].maxSpeed + (GlobalVariable.currentCarModel.engineLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeSpeed) / 80;
                    accelerationUpdate.fillAmount = (CarConfig.carPropertys[GlobalVariable.carIndex].acceleration + (GlobalVariable.currentCarModel.engineLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeAcceleration) / 10;
                }
                break;
            case "Tyres":
                if (GlobalVariable.currentCarModel.tyreLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc.Length)
                {
                    brakeUpdate.fillAmount = (CarConfig.carPropertys[GlobalVariable.carIndex].deceleration + (GlobalVariable.currentCarModel.tyreLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradedeceleration) / 10;
                }
                break;
            case "Tank":
                if (GlobalVariable.currentCarModel.oilLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc.Length)
                {
                    tankUpdate.fillAmount = (CarConfig.carPropertys[GlobalVariable.carIndex].oil + (GlobalVariable.currentCarModel.oilLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOil) / 300;
                }
                break;
            default:
                break;
        }
    }

    private void UpGradeAttrClose(GameEvent gameEvent)
    {
        // Clears all five previews, the same reset applied to status 0 cars.
        hpUpdate.fillAmount = 0;
        speedUpdate.fillAmount = 0;
        accelerationUpdate.fillAmount = 0;
        brakeUpdate.fillAmount = 0;
        tankUpdate.fillAmount = 0;
    }
}
