using System.Collections.Generic;

/// <summary>
/// 事件分发: listeners by event type. Equal delegates (same method on the same object) count as one
/// listener, so a new delegate instance removes the one added before.
/// </summary>
public class GameEventDispatcher
{
    private Dictionary<string, List<GameEventListener.EventListenerDelegate>> listeners = new Dictionary<string, List<GameEventListener.EventListenerDelegate>>();

    public void addEventListener(string type, GameEventListener.EventListenerDelegate listener)
    {
        List<GameEventListener.EventListenerDelegate> list;
        if (!listeners.TryGetValue(type, out list))
        {
            list = new List<GameEventListener.EventListenerDelegate>();
            listeners.Add(type, list);
        }
        // 同一个监听只加一次
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void removeEventListener(string type, GameEventListener.EventListenerDelegate listener)
    {
        List<GameEventListener.EventListenerDelegate> list;
        if (listeners.TryGetValue(type, out list))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// Sets evt.target and calls the listeners of evt.type in the order they were added. The list is
    /// copied first, so a listener may add or remove listeners while it runs.
    /// </summary>
    public void dispatchEvent(GameEvent evt, object target)
    {
        evt.target = target;
        List<GameEventListener.EventListenerDelegate> list;
        if (!listeners.TryGetValue(evt.type, out list) || list.Count == 0)
        {
            return;
        }
        foreach (GameEventListener.EventListenerDelegate listener in list.ToArray())
        {
            listener(evt);
        }
    }
}
