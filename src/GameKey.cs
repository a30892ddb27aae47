/// <summary>
/// 存档的键. CarStatus and SceneStatus get the car or scene index appended; mode models are kept
/// under the GameModel name, so no key here may share a GameModel name.
/// </summary>
public enum GameKey
{
    IsFirst,            //是否第一次启动
    Player,             //玩家数据 PlayerModel
    CarStatus,          //车辆数据 CarModel + 车辆序号
    SceneStatus,        //场景解锁 + 场景序号
    CurrentCar,         //当前车辆
    CurrentScene,       //当前场景
    CurrentMode,        //当前模式
    Credit,             //联机积分
    Username,           //联机昵称
    NewbieStatus,       //是否新手
    MusicStatus,        //音乐
    SoundStatus,        //音效
    ControlStatus,      //触摸控制
    LoginDate,          //上次登录(年*1000+一年中的第几天)
    TodayShareStatus,   //今天是否已分享
    ShareStatus,        //是否分享过
    VungleTimes,        //Vungle视频广告次数
    ColonyTimes         //Colony视频广告次数
}
