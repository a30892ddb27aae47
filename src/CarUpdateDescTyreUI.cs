/*
 * Drives the tyre panel of the car upgrade screen. It shows the brake bonus at the current and
 * next level with the next step's price, or a max marker once no step remains. It buys one level
 * at a time in the currency set for the car. Levels come from
 * GlobalVariable.currentCarModel.tyreLevel and tables from
 * CarConfig.carPropertys[GlobalVariable.carIndex]. After a purchase the model goes to
 * GameDataManger.SetCurrentCarModel, and carport_upgrade, carport_attr with Tyres, and a balance
 * change event are broadcast.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarUpdateDescTyreUI : MonoBehaviour {

    public GameObject upGrade;//升级条
    public GameObject max;//最大等级
    public UILabel brake;//刹车力度
    public UILabel level;//当前轮胎等级
    public UILabel updateLv;//升级增加等级
    public UILabel updateBrake;//升级刹车力度

	// Use this for initialization
	void Start () {
        Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Paired with the removal in OnDestroy; added in Awake so the handler exists before Start's
    /// first Init.
    /// </summary>
    void Awake() {
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpData);
    }

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpData);
    }

    /// <summary>
    /// A change of selected car arrives as carport_upgrade, and this panel forwards it as
    /// carport_attr with Tyres after redrawing.
    /// </summary>
    void UpData(GameEvent gameEvent) {
        Init();
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Tyres"), this);
    }

    void Init() {
        // upGradeTyreInc has one price per step; a table of length 3 lets levels 0 to 2 upgrade
        // and shows max at level 3.
        if (GlobalVariable.currentCarModel.tyreLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc.Length) {//判断轮胎等级是否已经满级 没满级
            upGrade.SetActive(true);
            max.SetActive(false);
            updateLv.enabled = true;
            updateBrake.enabled = true;
            //设置升级图标图片
            upGrade.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreMoney == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
            //设置升级价格
            upGrade.transform.FindChild("Money").GetComponent<UILabel>().text = "x " +CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc[GlobalVariable.currentCarModel.tyreLevel];
            updateLv.text = GlobalVariable.currentCarModel.tyreLevel + 1 + "";
            // Brake figures are the total bonus times 10, rounded up. For example,
            // upGradedeceleration 0.25 at level 3 gives 7.5, shown as "+8", and the next level 4
            // gives "+10".
            updateBrake.text = "+" + Mathf.CeilToInt((GlobalVariable.currentCarModel.tyreLevel+1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradedeceleration*10);
        }
        else {
            upGrade.SetActive(false);
            max.SetActive(true);
            updateLv.enabled = false;
            updateBrake.enabled = false;
        }
        // Written in both states; level 0 gives "+0".
        level.text = GlobalVariable.currentCarModel.tyreLevel+"";
        brake.text = "+" + Mathf.CeilToInt(GlobalVariable.currentCarModel.tyreLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradedeceleration * 10);//设置轮胎等级
    }

    //升级
    public void UpGrade() {
        // The price is upGradeTyreInc[tyreLevel], so this needs tyreLevel below the table length,
        // which holds while the upgrade bar is shown. Other MoneyType values do nothing.
        switch (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreMoney) {
            case MoneyType.Dollar:
                if (GlobalVariable.player.money >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc[GlobalVariable.currentCarModel.tyreLevel]) {
                    GlobalVariable.player.money -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc[GlobalVariable.currentCarModel.tyreLevel];
                    GlobalVariable.currentCarModel.tyreLevel++;
                    GameDataManger.SetCurrentCarModel();
                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Tyres"), this);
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
                if (GlobalVariable.player.gold >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc[GlobalVariable.currentCarModel.tyreLevel]) {
                    GlobalVariable.player.gold -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeTyreInc[GlobalVariable.currentCarModel.tyreLevel];
                    GlobalVariable.currentCarModel.tyreLevel++;
                    GameDataManger.SetCurrentCarModel();
                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Tyres"), this);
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

    /// <summary>
    /// Analytics record of a tyre upgrade and the name of the currency paid.
    /// </summary>
    private void UpGradeStats(MoneyType money) {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("UpGrade", "Tyre");
        dic.Add("UnlockType", money.ToString());
        UmengInterface.TrackEvent(UmengEvent.UpGrade, dic);
    }
}
