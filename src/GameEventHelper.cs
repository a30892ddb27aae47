/// <summary>
/// The one event dispatcher that every script shares.
/// </summary>
public static class GameEventHelper
{
    public static GameEventDispatcher dispatcher = new GameEventDispatcher();
}
