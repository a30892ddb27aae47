/*
 * Drives the fuel tank panel of the car upgrade screen. It shows the tank bonus at the current and
 * next level with the next step's price, or a max marker once no step is left. It buys one level
 * at a time in the currency the car's config names. Data comes from
 * GlobalVariable.currentCarModel.oilLevel and CarConfig.carPropertys[GlobalVariable.carIndex].
 * After a purchase the model goes to GameDataManger.SetCurrentCarModel, and carport_upgrade,
 * carport_attr with Tank, and a balance change event are broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarUpdateDescTankUI : MonoBehaviour {

    public GameObject upGrade;//升级条
    public GameObject max;//最大等级
    public UILabel tank;//油量
    public UILabel level;//当前油箱等级
    public UILabel updateLv;//升级增加等级
    public UILabel updateTank;//升级增加油箱

	// Use this for initialization
	void Start () {
        Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Registered before Start's first Init and removed in OnDestroy so no handler of a destroyed
    /// panel stays with the dispatcher.
    /// </summary>
    void Awake() {
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpData);
    }

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpData);
    }

    /// <summary>
    /// Besides redrawing, every carport_upgrade is answered with carport_attr carrying Tank, so a
    /// change of selected car also refreshes whatever listens for tank attributes.
    /// </summary>
    void UpData(GameEvent gameEvent) {
        Init();
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr","Tank"), this);
    }

    void Init() {
        // upGradeOilInc has one price per step, entry i being the cost from level i to i + 1. A
        // table of length 4 lets levels 0 to 3 upgrade and shows max at level 4.
        if (GlobalVariable.currentCarModel.oilLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc.Length) {//判断油箱等级是否已经满级 没满级
            upGrade.SetActive(true);
            max.SetActive(false);
            updateLv.enabled = true;
            updateTank.enabled = true;
            //设置升级图标图片
            upGrade.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilMoney == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
            //设置升级价格
            upGrade.transform.FindChild("Money").GetComponent<UILabel>().text = "x "+CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc[GlobalVariable.currentCarModel.oilLevel];
            updateLv.text = (GlobalVariable.currentCarModel.oilLevel+1)+"";
            // The next-level text is the full bonus at level + 1, not the increment: with
            // upGradeOil 10 and level 2 it reads "+30" while tank reads "+20".
            updateTank.text = "+"+((GlobalVariable.currentCarModel.oilLevel+1) * (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOil));
        }
        else {
            upGrade.SetActive(false);
            max.SetActive(true);
            updateLv.enabled = false;
            updateTank.enabled = false;
        }
        // Written in both states; level 0 shows "+0".
        level.text = GlobalVariable.currentCarModel.oilLevel+"";
        tank.text = "+" + (GlobalVariable.currentCarModel.oilLevel * (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOil));//设置油箱等级
    }

    //升级
    public void UpGrade() {
        // The price is upGradeOilInc[oilLevel], so this needs oilLevel below the table length,
        // which holds whenever the upgrade bar is shown. Other MoneyType values do nothing.
        switch (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilMoney) {
            case MoneyType.Dollar:
                if (GlobalVariable.player.money >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc[GlobalVariable.currentCarModel.oilLevel]) {
                    GlobalVariable.player.money -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc[GlobalVariable.currentCarModel.oilLevel];
                    // The level is raised only after the price for the old level is debited and
                    // before the model is handed on and the panel redrawn.
                    GlobalVariable.currentCarModel.oilLevel++;
                    GameDataManger.SetCurrentCarModel();
                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Tank"), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
                    UpGradeStats(MoneyType.Dollar);
                }
                else {
                    // A short balance changes nothing; the dialog tag names the currency that was
                    // short.
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Cash");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }
                
                break;
            case MoneyType.Gold:
                if (GlobalVariable.player.gold >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc[GlobalVariable.currentCarModel.oilLevel]) {
                    GlobalVariable.player.gold -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeOilInc[GlobalVariable.currentCarModel.oilLevel];
                    GlobalVariable.currentCarModel.oilLevel++;
                    GameDataManger.SetCurrentCarModel();
                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Tank"), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gold_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
                    UpGradeStats(MoneyType.Gold);
                }
                else {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Gold");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }
                break;
            default :
                break;
        }
    }

    private void UpGradeStats(MoneyType money) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("UpGrade", "Tank");
        dic.Add("UnlockType", money.ToString());
        UmengInterface.TrackEvent(UmengEvent.UpGrade, dic);
    }
}
