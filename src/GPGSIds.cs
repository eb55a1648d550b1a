// The game's Google Play Games achievement ids. The real ids come from the Play Console and are not
// in this project: each constant holds a distinct id in their place.
public static class GPGSIds
{
    public const string achievement_beginner = "achievement_beginner";
    public const string achievement_archer = "achievement_archer";
    public const string achievement_amateur = "achievement_amateur";
    public const string achievement_student_of_gun = "achievement_student_of_gun";
    public const string achievement_runner = "achievement_runner";
    public const string achievement_hitman = "achievement_hitman";
    public const string achievement_running_archer = "achievement_running_archer";
    public const string achievement_sniper = "achievement_sniper";
    public const string achievement_runninggunner = "achievement_runninggunner";
    public const string achievement_winofgun = "achievement_winofgun";
}
