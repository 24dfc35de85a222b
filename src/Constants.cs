/// <summary>
/// Fixed game values.
/// </summary>
public static class Constants
{
    public enum AttackType { KILL, HIT, Grab, STOMP }

    // Coins for a won level.
    public const int CHALLENGE_REWARD = 100;

    // Points to reach, one entry per level (currentLevel 0-23).
    public static readonly int[] LevelTargetPoints =
    {
        30, 40, 50, 60, 75, 90, 110, 130,
        150, 170, 190, 210, 230, 250, 275, 300,
        325, 350, 375, 400, 430, 460, 490, 520
    };
}
