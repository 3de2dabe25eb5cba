/// <summary>
/// Zombie strength, from the green easy one to the red hard one; rewards and statistics are kept
/// per type.
/// </summary>
public enum ZombieType
{
    EASY,
    MEDIUM,
    HARD
}
