using UnityEngine;

/// <summary>
/// The waypoints of one enemy path. A multi-path has two to four legs, flown one after another.
/// </summary>
public class EnemyPath
{
    public bool isMultiPath;
    public Vector3[] singlePath;
    public Vector3[] multiPath;
    public Vector3[] thirdPath;
    public Vector3[] fourthPath;
}
