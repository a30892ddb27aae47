/// <summary>
/// 游戏模式. The name is also the save key of the mode's ModeModel.
/// </summary>
public enum GameModel
{
    Normal,         //普通模式
    DoubleLine,     //双向车道
    Time,           //计时模式
    Police,         //警察模式
    Casual,         //休闲模式(车辆密度可选)
    Multiplayer,    //联机模式
    Newbie          //新手引导
}
