/// <summary>
/// 游戏事件: type is the event name, eventParams its value, target the sender set by dispatchEvent.
/// </summary>
public class GameEvent
{
    public string type;             //事件名
    public object eventParams;      //事件参数
    public object target;           //发送者(由dispatchEvent设置)

    public GameEvent(string type)
    {
        this.type = type;
    }

    public GameEvent(string type, object eventParams)
    {
        this.type = type;
        this.eventParams = eventParams;
    }
}
