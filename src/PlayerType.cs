/// <summary>
/// The three planes the player can fly.
/// </summary>
public enum PlayerType
{
    PlayerPlane1,
    PlayerPlane2,
    PlayerPlane3
}
