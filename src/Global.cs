/// <summary>
/// The PlayerPrefs key names that the scripts read and write.
/// </summary>
public static class Global
{
    public const string PARAMETER_CAMERA_SENSITIVITY = "camera_sensitivity";
    public const string PARAMETER_MOUSE_LENGTH = "mouse_length";
    public const string WEAPON_NAME = "weapon_name";
    public const string SCENE_TARGET_NAME = "scene_target_name";
    public const string PARAMETER_USED_MOVE = "used_move";
    public const string PARAMETER_GOOSE_ENTER = "goose_enter";
    // The woodcock keys get the scene's name appended.
    public const string PARAMETER_WOODCOOCK_COUNT_SECOND = "woodcock_count_second_";
    public const string PARAMETER_WOODCOOCK_COUNT_LIVE_BIRD = "woodcock_count_live_bird_";
    public const string PARAMETER_WOODCOOCK_TIME = "woodcock_time_";
    public const string PARAMETER_PLAYER_KILL_WOODCOCK = "player_kill_woodcock";
}
