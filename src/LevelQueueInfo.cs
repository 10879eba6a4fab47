/// <summary>
/// One queue of a level, as WaveController reads it from the level data: which plane, how many, on
/// which path, in which wave.
/// </summary>
public class LevelQueueInfo
{
    public int queueID;
    public string PlaneTag;
    public string queueType;
    public int queueCount;
    public float totalTime;
    public float DelayTime;
    public int path;
    public int completePercent;
    public int supply;
}
