/// <summary>
/// The boss's four phases, each with its own HP and shot.
/// </summary>
public enum BossStatus
{
    Status1,
    Status2,
    Status3,
    Status4
}
