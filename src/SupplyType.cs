/// <summary>
/// Supplies counted for the end-of-level bonus.
/// </summary>
public enum SupplyType
{
    Gem1,
    Gem2,
    Gem3,
    Bullet
}
