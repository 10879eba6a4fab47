// Stand-in for the Uni Bullet Hell asset package's base classes: UbhUtil, UbhShotCtrl, UbhBaseShot and
// UbhBullet. The game's shot patterns (src/Ubh*Shot.cs) extend UbhBaseShot. Angles are in degrees on the
// XZ play field: a bullet at angle a moves along (sin a, 0, cos a), so 0 is +z (up the screen) and
// 180 is -z (down the screen).
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public static class UbhUtil
{
    /// <summary>The plane bullets move in.</summary>
    public enum AXIS { X_AND_Z }

    /// <summary>Waits the given seconds of scaled game time, a frame at a time.</summary>
    public static IEnumerator WaitForSeconds(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end) yield return null;
    }

    /// <summary>Way 0 at baseAngle, then alternately one step to each side: +b, -b, +2b, -2b, ...</summary>
    public static float GetShiftedAngle(int wayIndex, float baseAngle, float betweenAngle)
    {
        if (wayIndex <= 0) return baseAngle;
        int steps = (wayIndex + 1) / 2;
        return wayIndex % 2 == 1 ? baseAngle + betweenAngle * steps : baseAngle - betweenAngle * steps;
    }

    /// <summary>The angle (0..360) from one position to the other; 0 when either is missing.</summary>
    public static float GetAngleFromTwoPosition(Transform from, Transform to, AXIS axis)
    {
        if (from == null || to == null) return 0f;
        Vector3 d = to.position - from.position;
        return Mathf.Repeat(Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 360f);
    }

    /// <summary>The active object with that tag, or null.</summary>
    public static Transform GetTransformFromTagName(string tagName)
    {
        if (string.IsNullOrEmpty(tagName)) return null;
        GameObject go = GameObject.FindGameObjectWithTag(tagName);
        return go == null ? null : go.transform;
    }
}

/// <summary>Runs its list of shots in order, each followed by its delay, over and over.</summary>
public class UbhShotCtrl : MonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot _ShotObj;
        public float _AfterDelay;
    }

    public UbhUtil.AXIS _AxisMove = UbhUtil.AXIS.X_AND_Z;
    public List<ShotInfo> _ShotList = new List<ShotInfo>();

    Coroutine routine;

    /// <summary>(Re)starts the list from its first shot.</summary>
    public void StartShotRoutine()
    {
        StopShotRoutine();
        routine = StartCoroutine(ShotRoutine());
    }

    public void StopShotRoutine()
    {
        if (routine != null) StopCoroutine(routine);
        routine = null;
    }

    IEnumerator ShotRoutine()
    {
        while (true)
        {
            bool waited = false;
            foreach (ShotInfo info in _ShotList.ToArray())
            {
                if (info == null) continue;
                if (info._ShotObj != null && info._ShotObj.gameObject.activeInHierarchy) info._ShotObj.Shot();
                if (info._AfterDelay > 0f)
                {
                    waited = true;
                    yield return UbhUtil.WaitForSeconds(info._AfterDelay);
                }
            }
            if (!waited) yield return null;
        }
    }
}

/// <summary>The base of every shot pattern: bullets from the pool, started at a speed and angle.</summary>
public abstract class UbhBaseShot : MonoBehaviour
{
    public GameObject _BulletPrefab;
    public GameObject _SecondBulletPrefab;
    public int _BulletNum = 10;
    public float _BulletSpeed = 2f;

    protected bool _Shooting;

    protected virtual void Awake() { }

    protected virtual void OnDisable()
    {
        _Shooting = false;
    }

    public abstract void Shot();

    /// <summary>The UbhShotCtrl on this object or its parents.</summary>
    public UbhShotCtrl ShotCtrl => GetComponentInParent<UbhShotCtrl>();

    /// <summary>Spawns _BulletPrefab from the pool at that place; null without a prefab.</summary>
    protected UbhBullet GetBullet(Vector3 position, Quaternion rotation) => SpawnBullet(_BulletPrefab, position, rotation);

    /// <summary>As GetBullet, with _SecondBulletPrefab when isSecond.</summary>
    protected UbhBullet GetMulitBullet(Vector3 position, Quaternion rotation, bool isSecond) =>
        SpawnBullet(isSecond ? _SecondBulletPrefab : _BulletPrefab, position, rotation);

    static UbhBullet SpawnBullet(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null) return null;
        Transform t = PoolManager.Pools["myPool"].Spawn(prefab, position, rotation);
        if (t == null) return null;
        UbhBullet bullet = t.GetComponent<UbhBullet>();
        return bullet != null ? bullet : t.gameObject.AddComponent<UbhBullet>();
    }

    /// <summary>Starts the bullet moving; nothing for a missing bullet.</summary>
    protected void ShotBullet(UbhBullet bullet, float speed, float angle, bool homing = false, Transform homingTarget = null, float homingAngleSpeed = 0f)
    {
        if (bullet == null) return;
        bullet.Shot(speed, angle, homing, homingTarget, homingAngleSpeed);
    }

    /// <summary>A bullet parented under this shot moves to the scene root, keeping its place.</summary>
    protected void AutoReleaseBulletGameObject(GameObject go)
    {
        if (go != null && go.transform.parent == transform) go.transform.SetParent(null, true);
    }

    /// <summary>The shot is over.</summary>
    protected void FinishedShot()
    {
        _Shooting = false;
    }
}

/// <summary>
/// A bullet: once shot it moves every frame at its speed along its angle, turning toward its target
/// when homing. It stops when despawned or disabled; a bullet never shot stays where it is.
/// </summary>
public class UbhBullet : MonoBehaviour
{
    float speed, angle, homingAngleSpeed;
    bool homing, isShooting;
    Transform homingTarget;

    /// <summary>Starts the bullet, facing its angle. A bullet back in the pool is not started.</summary>
    public void Shot(float speed, float angle, bool homing, Transform homingTarget, float homingAngleSpeed)
    {
        if (!gameObject.activeInHierarchy) return;
        this.speed = speed;
        this.angle = angle;
        this.homing = homing;
        this.homingTarget = homingTarget;
        this.homingAngleSpeed = homingAngleSpeed;
        isShooting = true;
        transform.rotation = Facing(angle);
    }

    void Update()
    {
        if (!isShooting) return;
        if (homing && homingTarget != null && homingTarget.gameObject.activeInHierarchy)
        {
            float want = UbhUtil.GetAngleFromTwoPosition(transform, homingTarget, UbhUtil.AXIS.X_AND_Z);
            float maxTurn = homingAngleSpeed * Time.deltaTime;
            angle = Mathf.Repeat(angle + Mathf.Clamp(Mathf.DeltaAngle(angle, want), -maxTurn, maxTurn), 360f);
            transform.rotation = Facing(angle);
        }
        transform.position += Direction(angle) * (speed * Time.deltaTime);
    }

    void OnDespawned() => Stop();

    void OnDisable() => Stop();

    void Stop()
    {
        isShooting = false;
        homing = false;
        homingTarget = null;
    }

    static Vector3 Direction(float angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(rad), 0f, Mathf.Cos(rad));
    }

    static Quaternion Facing(float angle) => Quaternion.Euler(0f, angle, 0f);
}
