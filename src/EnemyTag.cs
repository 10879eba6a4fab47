/// <summary>
/// One value per enemy kind: S small, M middle, B boss, T tower, with the number of its data item.
/// </summary>
public enum EnemyTag
{
    S1,
    S2,
    S3,
    S4,
    S5,
    S6,
    S7,
    S8,
    S9,
    S10,
    S11,
    M1,
    M2,
    M3,
    M4,
    M5,
    M6,
    M7,
    M8,
    M9,
    M10,
    B1,
    B2,
    B3,
    B4,
    B5,
    B6,
    B7,
    B8,
    T1,
    T2,
    T3
}
