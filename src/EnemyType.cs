/// <summary>
/// Small and middle enemies and bosses come from the pool; towers (TWOER) are switched on and off in place.
/// </summary>
public enum EnemyType
{
    SMALLENEMY,
    MIDDLEENEMY,
    BOSSENEMY,
    TWOER
}
