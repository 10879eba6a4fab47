/// <summary>
/// Alive planes move and can pause; the others wait for a win, a continue or a respawn.
/// </summary>
public enum PlayerStates
{
    Alive,
    CanNotMove,
    Dead
}
