/// <summary>
/// Run-time flags shared by the scripts. Static, so they outlive scene loads.
/// </summary>
public static class Variables
{
    public enum VideoAdReward { LEVEL_UNLOCK, PLAYER_UNLOCK }

    public static bool isAttack;
    public static bool isLevelFail;
    public static bool isLevelComplete;
    public static int points;
    // Level wins since the last rate-us prompt.
    public static int rateCount;
    public static VideoAdReward videoAdRewardType;
}
