/// <summary>
/// 事件监听: the handler type that GameEventDispatcher calls.
/// </summary>
public class GameEventListener
{
    public delegate void EventListenerDelegate(GameEvent evt);
}
