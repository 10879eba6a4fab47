/// <summary>
/// The player's weapon kinds that Plane1BulletController switches between.
/// </summary>
public enum Bullet_type
{
    Type1,
    Type2,
    Type3
}
