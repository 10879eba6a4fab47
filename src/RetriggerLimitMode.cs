/// <summary>
/// How Killable cools down between two hits.
/// </summary>
public enum RetriggerLimitMode
{
    FrameBased,
    TimeBased
}
