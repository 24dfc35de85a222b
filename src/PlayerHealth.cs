/// <summary>
/// The player's starting health.
/// </summary>
public class PlayerHealth
{
    int health;

    public PlayerHealth(int health)
    {
        this.health = health;
    }
}
