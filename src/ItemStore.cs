/// <summary>
/// 游戏内道具商店的道具
/// </summary>
public enum ItemStore
{
    Hp,     //血包
    N2o     //氮气
}
