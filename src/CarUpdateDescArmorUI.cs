/*
 * Fills the armor upgrade panel from the current car's hp level and per-car config, and performs
 * the purchase. Init shows the current and next hp bonus, or the max state once the level reaches
 * the number of cost entries. UpGrade charges dollars or gold as configured, raises hpLevel,
 * refreshes, broadcasts and records an analytics event. Init runs at Start and on every
 * carport_upgrade, including those the engine panel sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarUpdateDescArmorUI : MonoBehaviour {
    public GameObject upGrade;
    public GameObject max;

	public UILabel hp;
	public UILabel level;
	public UILabel updateLv;
	public UILabel updateHp;

	// Use this for initialization
	void Start () {
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Awake() {
        // Removed in OnDestroy, so the panel refreshes on any carport_upgrade.
        GameEventHelper.dispatcher.addEventListener("carport_upgrade", UpData);
    }

    void OnDestroy() {
        GameEventHelper.dispatcher.removeEventListener("carport_upgrade", UpData);
    }

    void UpData(GameEvent gameEvent) {
        Init();
        // Hp matches the tab name CarPortUpGradeUI sends with carport_attr.
        GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Hp"), this);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init() {
        // A next level exists while hpLevel is below the number of cost entries.
        if (GlobalVariable.currentCarModel.hpLevel < CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc.Length) {
            upGrade.SetActive(true);
            max.SetActive(false);

            updateLv.enabled = true;
            updateHp.enabled = true;

            upGrade.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpMoney == MoneyType.Dollar ? "get_an_dollar" : "get_an_gold";
            // The cost shown is the entry at the current level, the price of the next level.
            upGrade.transform.FindChild("Money").GetComponent<UILabel>().text = "x " + CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc[GlobalVariable.currentCarModel.hpLevel];


            updateLv.text = (GlobalVariable.currentCarModel.hpLevel + 1) + string.Empty;
            // The bonus is linear in level with no rounding: upGradeHp 10 at level 3 shows +30 now
            // and +40 next.
            updateHp.text = "+" + (GlobalVariable.currentCarModel.hpLevel + 1) * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHp;
        } else {
            upGrade.SetActive(false);
            max.SetActive(true);

            updateLv.enabled = false;
            // At max the next-level labels are disabled, while the current values below still
            // update.
            updateHp.enabled = false;
        }

        level.text = GlobalVariable.currentCarModel.hpLevel + string.Empty;

        hp.text = "+" + GlobalVariable.currentCarModel.hpLevel * CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHp;
    }

    /// <summary>
    /// 升级
    /// </summary>
	public void UpGrade() {
        // The cost is indexed by the current hpLevel, so this requires the level to be below the
        // cost table length, as when Init shows the button.
        switch (CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpMoney) {
            case MoneyType.Dollar:
                if (GlobalVariable.player.money >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc[GlobalVariable.currentCarModel.hpLevel]) {
                    // Deduct, raise level, call SetCurrentCarModel, refresh, then broadcast; the
                    // price is read before the level changes.
                    GlobalVariable.player.money -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc[GlobalVariable.currentCarModel.hpLevel];
                    GlobalVariable.currentCarModel.hpLevel += 1;

                    GameDataManger.SetCurrentCarModel();

                    Init();
                    // Also reaches this panel's own UpData, which refreshes again and re-sends
                    // carport_attr Hp.
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Hp"), this);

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
                if (GlobalVariable.player.gold >= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc[GlobalVariable.currentCarModel.hpLevel]) {
                    GlobalVariable.player.gold -= CarConfig.carPropertys[GlobalVariable.carIndex].upGradeHpInc[GlobalVariable.currentCarModel.hpLevel];
                    GlobalVariable.currentCarModel.hpLevel += 1;

                    GameDataManger.SetCurrentCarModel();

                    Init();
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_upgrade", null), this);
                    GameEventHelper.dispatcher.dispatchEvent(new GameEvent("carport_attr", "Hp"), this);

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
        // Same payload shape as the engine panel, with Armor as the part and the currency's enum
        // name.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("UpGrade", "Armor");
        dic.Add("UnlockType", money.ToString());

        UmengInterface.TrackEvent(UmengEvent.UpGrade, dic);
    }
}
