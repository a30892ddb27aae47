/*
 * Drives the nitrous panel of the car upgrade screen. It shows one of three states for the
 * selected car: not installed with an install price, upgradable with the next level's price and
 * stats, or maxed. It also buys the install or the next level. All data comes from
 * GlobalVariable.currentCarModel and CarConfig.carPropertys[GlobalVariable.carIndex], so the
 * selected car must be set before Init runs. Each purchase debits a balance, hands the model to
 * GameDataManger.SetCurrentCarModel, redraws, then broadcasts carport_upgrade so every panel
 * listening for it redraws too.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarUpdateDescN2oUI : MonoBehaviour {

    public GameObject upGrade;//升级条
    public GameObject install;//安装一级装置
    public GameObject max;//最大等级
    /// <summary>
    /// durtion and cd show the current level's values. updateLv, updateDurtion and updateCd show
    /// the next level's values and are disabled whenever there is no next level.
    /// </summary>
    public UILabel durtion;//持续时间
    public UILabel cd;//冷却时间
    public UILabel level;//当前氮气等级
    public UILabel updateLv;//升级增加等级;
    public UILabel updateCd;//升级冷却时间
    public UILabel updateDurtion;//升级持续时间

	void Start () {
        Init();
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Registered in Awake, before Start's first Init, and removed in OnDestroy so the dispatcher
    /// keeps no handler of a destroyed panel.
    /// </summary>
    void Awake() {
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpData);
    }

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpData);
    }

    /// <summary>
    /// Any carport_upgrade redraws from the current globals, including the one a car tile sends
    /// when the selected car changes; the payload is ignored.
    /// </summary>
    void UpData(GameEvent gameEvent) {
        Init();
    }

    void Init() {
        if (GlobalVariable.currentCarModel.n2oStatus == 0) {//未安装
            upGrade.SetActive(false);
            install.SetActive(true);
            max.SetActive(false);
            updateLv.enabled = false;
            updateCd.enabled = false;
            updateDurtion.enabled = false;
            install.transform.FindChild("Money").GetComponent<UILabel>().text = "x "+CarConfig.carPropertys[GlobalVariable.carIndex].n2oComponentPrice;//设置安装的价格
        }
        else {
            // upGradeN2oInc holds one price per step, and entry i is the cost of going from level
            // i to i + 1, so its length is the top level. With a length of 5, levels 0 to 4 show
            // the upgrade bar and level 5 shows max.
            if (GlobalVariable.currentCarModel.n2oLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc.Length){//判断氮气等级是否已经满级 没满级
                upGrade.SetActive(true);
                install.SetActive(false);
                max.SetActive(false);
                //设置升级图标图片
                upGrade.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oMoney == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
                //设置升级价格
                upGrade.transform.FindChild("Money").GetComponent<UILabel>().text = "x " + CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc[GlobalVariable.currentCarModel.n2oLevel];
                updateLv.enabled = true;
                updateCd.enabled = true;
                updateDurtion.enabled = true;
                // Next-level figures use level + 1 in the same formulas as the current ones. For
                // example, n2oDuration 3, upGradeN2oDuration 0.5 and level 2 give 3 + 3 × 0.5 =
                // 4.5, and n2oCD 10 with upGradeN2oCDtime 1 gives 10 − 3 = 7.
                updateLv.text = (GlobalVariable.currentCarModel.n2oLevel + 1) + "";
                updateDurtion.text = (CarConfig.carPropertys[GlobalVariable.carIndex].n2oDuration + (GlobalVariable.currentCarModel.n2oLevel + 1) * (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oDuration)) + "";
                updateCd.text = (CarConfig.carPropertys[GlobalVariable.carIndex].n2oCD - (GlobalVariable.currentCarModel.n2oLevel + 1) * (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oCDtime)) + "";
            }
            else {
                upGrade.SetActive(false);
                install.SetActive(false);
                max.SetActive(true);
                updateLv.enabled = false;
                updateCd.enabled = false;
                updateDurtion.enabled = false;
            }
        }
        // Written in every state, so a car without the device shows level 0 values. The arithmetic
        // runs before " s" is appended, since * binds first and + is evaluated left to right:
        // level 2 with the numbers above gives "4 s" and "8 s".
        level.text = GlobalVariable.currentCarModel.n2oLevel + "";
        durtion.text = CarConfig.carPropertys[GlobalVariable.carIndex].n2oDuration + GlobalVariable.currentCarModel.n2oLevel * (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oDuration) + " s";
        cd.text = CarConfig.carPropertys[GlobalVariable.carIndex].n2oCD - GlobalVariable.currentCarModel.n2oLevel * (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oCDtime) + " s";
    }

    //解锁装置
    public void Unlock() {
        // The install is paid from player.money. On a short balance only the lack dialog tagged
        // Cash and the NoMoney sound are sent, and nothing else changes.
        int price = CarConfig.carPropertys[GlobalVariable.carIndex].n2oComponentPrice;
        if (GlobalVariable.player.money >= price) {
            GlobalVariable.player.money -= price;
            GlobalVariable.currentCarModel.n2oStatus = 1;//解锁氮试
            // Status is set before the model goes to GameDataManger and before Init, so the redraw
            // and the carport_upgrade listeners see the installed state.
            GameDataManger.SetCurrentCarModel();
            Init();
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("InstallNOS", CarConfig.carPropertys[GlobalVariable.carIndex].name);
            UmengInterface.TrackEvent(UmengEvent.Unlock, dic);
        }
        else {
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Cash");
            GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
        }
    }

    //升级
    public void UpGrade() {
        // upGradeN2oMoney picks which balance is checked and debited and which change event is
        // sent; any other MoneyType value does nothing.
        switch (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oMoney) {
            case MoneyType.Dollar:
                // The price lookup needs n2oLevel below upGradeN2oInc.Length, and Init only shows
                // the upgrade bar in that case. The level is raised after the debit, so the price
                // is the step being bought.
                if (GlobalVariable.player.money >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc[GlobalVariable.currentCarModel.n2oLevel]) {
                    GlobalVariable.player.money -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc[GlobalVariable.currentCarModel.n2oLevel];
                    GlobalVariable.currentCarModel.n2oLevel++;
                    GameDataManger.SetCurrentCarModel();
                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
                    UpGradeStats(MoneyType.Dollar);
                }
                else {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Cash");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }
                
                break;
            case MoneyType.Gold:
                if (GlobalVariable.player.gold >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc[GlobalVariable.currentCarModel.n2oLevel]) {
                    GlobalVariable.player.gold -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeN2oInc[GlobalVariable.currentCarModel.n2oLevel];
                    GlobalVariable.currentCarModel.n2oLevel++;
                    GameDataManger.SetCurrentCarModel();
                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gold_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);
                    UpGradeStats(MoneyType.Gold);
                }
                else {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Gold");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }
                break;
            default:
                break;
        }
    }

    private void UpGradeStats(MoneyType money) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("UpGrade", "NOS");
        dic.Add("UnlockType", money.ToString());
        UmengInterface.TrackEvent(UmengEvent.UpGrade, dic);
    }
}
