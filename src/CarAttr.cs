/// <summary>
/// 车辆改装部件 (CarPortLevelUI)
/// </summary>
public enum CarAttr
{
    N2o,        //氮气
    Armor,      //装甲
    Engine,     //引擎
    Tyre,       //轮胎
    Tank        //油箱
}
