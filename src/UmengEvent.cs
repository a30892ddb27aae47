/// <summary>
/// 统计事件ID
/// </summary>
public enum UmengEvent
{
    Store_buy,
    Unlock,
    UpGrade
}
