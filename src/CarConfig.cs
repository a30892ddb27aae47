using UnityEngine;
using System.Collections.Generic;

public class CarConfig : MonoBehaviour {
	/// <summary>
	/// Other scripts read this static list, so it is null until this component's Awake has run.
	/// </summary>
	public static List<CarProperty> carPropertys;
	public List<CarProperty> _carPropertys;
	void Awake() {
		carPropertys = _carPropertys;
	}
}

[System.Serializable]
public class CarProperty
{ 
    public string name;                     //车辆名称
    public float minSpeed;					//最低速度
	public float maxSpeed;					//最大速度
	public float deceleration;				//减速度
	public float acceleration;				//加速度
	public float n2oSpeed;					//氮气加速度
	public float hp;						//初始生命值
	public float oil;						//初始油量
    public float n2oDuration;               //氮气持续时间
    public float n2oCD;                     //氮气CD时间
	
	public float upGradeSpeed;				//升级车辆速度
	public float upGradeN2oSpeed;			//升级氮气加速度
	public float upGradeAcceleration;		//升级加速度
	public float upGradedeceleration;		//升级减速度	
	public float upGradeHp;					//升级车辆耐久
	public float upGradeOil;				//升级车辆耗油
    public float upGradeN2oDuration;        //升级氮气持续时间
    public float upGradeN2oCDtime;          //升级氮气冷却时间
    //炫酷轮胎
    public MoneyType upGradeEngineMoney;    //引擎升级消耗钱币种类
	/// <summary>
	/// Each upgrade array holds one entry per upgrade level.
	/// </summary>
	public int[] upGradeEngineInc;          //引擎升级
    //高级座椅
	public MoneyType upGradeTyreMoney;		//轮胎升级消耗钱币种类
	public int[] upGradeTyreInc;			//轮胎升级
    //热量装甲   
	public MoneyType upGradeHpMoney;		//车骨架升级消耗钱币种类
	public int[] upGradeHpInc;			    //车骨架升级
    //节油器   
    public MoneyType upGradeOilMoney;		//油箱升级消耗钱币种类
    public int[] upGradeOilInc;			    //油箱升级
    //零件（氮气）   
    public MoneyType upGradeN2oMoney;		//氮气升级消耗钱币种类
    public int[] upGradeN2oInc;			    //氮气升级

    //购买Buff零部件价格
    public int n2oComponentPrice;		    
    //购买车辆价格
    public int unlockPrice;					
	public MoneyType unlockMoney;			//购买车辆消耗金币种类	
};
