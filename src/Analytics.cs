/// <summary>
/// Reports the game's events to the analytics service, one event a call.
/// </summary>
public static class Analytics
{
    public const string MESSAGE_USED_MOVE = "used_move";
    public const string MESSAGE_GOOSE_ENTER = "goose_enter";
    public const string MESSAGE_PLAYER_KILL_WOODCOCK = "player_kill_woodcock";
    const string MESSAGE_PLAYER_DEAD = "player_dead";
    const string MESSAGE_KILL_ALL_WOODCOCK = "kill_all_woodcock";

    /// <summary>
    /// UnityEngine.Analytics.Analytics is spelled out because this class's own name, Analytics,
    /// would otherwise be found first.
    /// </summary>
    public static void SendMessage(string message)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(message);
    }

    /// <summary>
    /// The player-dead and kill-all names are private, so callers reach them only through these two
    /// methods.
    /// </summary>
    public static void SendMessagePlayerDead()
    {
        SendMessage(MESSAGE_PLAYER_DEAD);
    }

    public static void SendMessageKillAllWoodcock()
    {
        SendMessage(MESSAGE_KILL_ALL_WOODCOCK);
    }
}
