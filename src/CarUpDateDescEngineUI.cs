/*
 * Fills the engine upgrade panel from the current car's engine level and per-car config, and
 * performs the purchase. Init shows current and next-level values, or the max state when no cost
 * entry remains. UpGrade charges dollars or gold as configured, raises the level, refreshes, sends
 * events and records an analytics event. Init runs at Start and again on every carport_upgrade,
 * which UpGrade itself sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarUpdateDescEngineUI : MonoBehaviour {
    public GameObject upGrade;
    public GameObject max;

    public UILabel topSpeed;
    public UILabel acceleration;
    public UILabel level;
    public UILabel updateLv;
    public UILabel updateAcceleration;
    public UILabel updateTopSpeed;

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Awake() {
        // Removed in OnDestroy, so the panel refreshes on any carport_upgrade, whichever panel
        // sent it.
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpData);
    }

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpData);
    }

    void UpData(GameEvent gameEvent) {
        Init();
        // Engin matches the tab name CarPortUpGradeUI sends with carport_attr.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Engin"), this);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init() {
        // With 3 cost entries, levels 0 to 2 can be bought and level 3 shows max.
        if (GlobalVariable.currentCarModel.engineLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc.Length) {
            upGrade.SetActive(true);
            max.SetActive(false);

            updateLv.enabled = true;
            updateAcceleration.enabled = true;
            updateTopSpeed.enabled = true;

            upGrade.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineMoney == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
            // The cost shown is the entry at the current level, the price of the next level.
            upGrade.transform.FindChild("Money").GetComponent<UILabel>().text = "x " + CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc[GlobalVariable.currentCarModel.engineLevel];

            updateLv.text = (GlobalVariable.currentCarModel.engineLevel + 1) + string.Empty;
            // With upGradeSpeed 5, level 2 shows +40 now and +60 next; acceleration is rounded up,
            // so 0.25 gives +10 now and +15 next.
            updateTopSpeed.text = "+" + (GlobalVariable.currentCarModel.engineLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeSpeed * 4;
            updateAcceleration.text = "+" + Mathf.CeilToInt((GlobalVariable.currentCarModel.engineLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeAcceleration * 20);
        } else {
            upGrade.SetActive(false);
            max.SetActive(true);

            updateLv.enabled = false;
            updateAcceleration.enabled = false;
            updateTopSpeed.enabled = false;
        }

        level.text = GlobalVariable.currentCarModel.engineLevel + string.Empty;
        topSpeed.text = "+" + GlobalVariable.currentCarModel.engineLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeSpeed * 4;
        acceleration.text = "+" + Mathf.CeilToInt(GlobalVariable.currentCarModel.engineLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeAcceleration * 20);
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void UpGrade() {
        // The cost is indexed by the current level, so this requires the level to be below the
        // cost table length, as when Init shows the button.
        switch (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineMoney) {
            case MoneyType.Dollar:
                if (GlobalVariable.player.money >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc[GlobalVariable.currentCarModel.engineLevel]) {
                    // Deduct, raise level, call SetCurrentCarModel, refresh, then broadcast; the
                    // price is read before the level changes.
                    GlobalVariable.player.money -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc[GlobalVariable.currentCarModel.engineLevel];
                    GlobalVariable.currentCarModel.engineLevel += 1;

                    GameDataManger.SetCurrentCarModel();

                    Init();
                    // Also reaches this panel's own UpData and any other subscribed panel, which
                    // rebuild from the new levels.
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Engin"), this);

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("money_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

                    UpGradeStats(MoneyType.Dollar);
                } else {
                    // Short of funds nothing changes; Cash or Gold is passed as the second
                    // argument instead of this.
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Cash");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }
                break;

            case MoneyType.Gold:
                if (GlobalVariable.player.gold >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc[GlobalVariable.currentCarModel.engineLevel]) {
                    GlobalVariable.player.gold -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeEngineInc[GlobalVariable.currentCarModel.engineLevel];
                    GlobalVariable.currentCarModel.engineLevel += 1;

                    GameDataManger.SetCurrentCarModel();
                    Init();

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Engin"), this);

                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("gold_change", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "OK"), this);

                    UpGradeStats(MoneyType.Gold);
                } else {
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("show_dialog", "lack"), "Gold");
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("effect_sound", "NoMoney"), this);
                }
                break;
        }
    }

    /// <summary>
    /// 升级统计
    /// </summary>
    private void UpGradeStats(MoneyType money) {
        // money.ToString() gives the enum name, such as Dollar or Gold.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("UpGrade", "Engine");
        dic.Add("UnlockType", money.ToString());

        UmengInterface.TrackEvent(UmengEvent.UpGrade, dic);
    }
}
