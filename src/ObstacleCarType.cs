/// <summary>
/// 障碍车辆类型
/// </summary>
public enum ObstacleCarType
{
    Car1,
    Car2,
    Pika,
    SUV,
    FireTruck,
    SchoolBus
}
