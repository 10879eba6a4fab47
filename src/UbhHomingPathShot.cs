/*
 * Spawns missiles at the positions of the homingfires transforms, makes each one fly in from the
 * shooter to its muzzle, then after _MissleDispersion launches them all as homing shots.
 * ShotCoroutine fills bullets and angles in step, one entry each per bullet, and shotHomingMissile
 * launches them by index and clears both lists. OnDisable resets _Shooting and launches any
 * missiles still held, so the lists are empty for the next Shot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

[AddComponentMenu("UniBulletHell/Shot Pattern/Homing Path Shot")]
public class UbhHomingPathShot : UbhBaseShot
{
    //
    //　[Public変数宣言部]
    //
    /// <summary> 射撃数 </summary>
    public int _WayNum = 2;
    /// <summary> 弾を打つ間隔（値が0なら同時に全弾を発射する） </summary>
    public float _BetweenDelay = 0.1f;
    /// <summary> 着弾するまでの時間 </summary>
    public float _MissleDispersion = 1.0f;
    /// <summary> 誘導の曲がる角度 </summary>
    public float _HomingAngleSpeed = 20.0f;
    /// <summary> ターゲットTransform </summary>
    public Transform _TargetTransform;
    /// <summary> プレイヤーをTagから取得するフラグ </summary>
    public bool _SetTargetFromTag = true;
    /// <summary> プレイヤーのTag名 </summary>
    public string _TargetTagName = "Player";

    //
    //　[Private変数宣言部]
    //
    private Transform _Trans;
    List<UbhBullet> bullets = new List<UbhBullet>();
    private List<float> angles = new List<float>();
    private WaitForSeconds betweenWait;
    private WaitForSeconds dispersionWait;
    /// <summary>
    /// Spawn points indexed by bullet number, so the array needs an entry for every bullet up to
    /// _BulletNum.
    /// </summary>
    public Transform[] homingfires;
    public AudioClip bulletefx;

    //
    //　[Unity組み込みメソッド部]
    //
    protected override void Awake()
    {
        base.Awake();

        _Trans = transform;
        betweenWait = new WaitForSeconds(_BetweenDelay);
        dispersionWait = new WaitForSeconds(_MissleDispersion);
    }
    //
    //　[カスタムメソッド部]
    //

    protected override void OnDisable()
    {
        // Clears the busy flag and launches whatever is held, so no missile stays parked when the
        // component is disabled.
        _Shooting = false;
        shotHomingMissile();
    }

    /// <summary>
    /// 射撃開始
    /// </summary>
    public override void Shot()
    {
        StartCoroutine(ShotCoroutine());
    }

    /// <summary>
    /// 射撃処理
    /// </summary>
    /// <returns></returns>
    IEnumerator ShotCoroutine()
    {
        if (_BulletNum <= 0 || _BulletSpeed <= 0f)
        {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed is not set.");
            yield break;
        }

        // 射撃中なら終了
        if (_Shooting == true)
        {
            yield break;
        }

        // 射撃フラグON
        _Shooting = true;

        if (bulletefx != null)
        {
            // The sound plays once per volley, before any bullet is spawned.
            SoundManager.instance.PlayPlayerEfx(bulletefx, false);
        }

        // BulletNum数分ループ
        var wayIndex = 0;
        for (var i = 0; i < _BulletNum; i++)
        {
            // WayNum数に達したらカウントをリセット
            if (_WayNum <= wayIndex)
            {
                wayIndex = 0;

                // 発射待ち
                if (0 < i && 0f < _BetweenDelay)
                {
                    yield return betweenWait;
                }
            }

            // 弾の取得
            var bullet = GetBullet(homingfires[i].position ,transform.rotation);

            if (bullet == null)
            {
                break;
            }

            bullets.Add(bullet);
            // With From(), the tween starts at the shooter position value and moves the bullet
            // back to its muzzle over _MissleDispersion seconds, the same length as the wait
            // below.
            bullet.transform.DOLocalMove(_Trans.position, _MissleDispersion).SetEase(Ease.Linear).From();

            // The target is looked up again only when it is missing or inactive and tag lookup is
            // enabled.
            if (_SetTargetFromTag && (_TargetTransform == null || !_TargetTransform.gameObject.activeSelf))
            {
                _TargetTransform = UbhUtil.GetTransformFromTagName(_TargetTagName);
            }
            var angle = UbhUtil.GetAngleFromTwoPosition(_Trans, _TargetTransform, ShotCtrl._AxisMove);
            angles.Add(angle);

            // Way数のカウントを進める
            wayIndex++;
        }

        // Matches the entry tween length, so the missiles launch about when they reach their
        // muzzles.
        yield return dispersionWait;

        shotHomingMissile();

        // 射撃終了
        FinishedShot();
    }

    private void shotHomingMissile()
    {
        for (var i = 0; i < bullets.Count; i++)
        {
            // 弾を発射
            bullets[i].transform.DOKill();
            ShotBullet(bullets[i], _BulletSpeed, angles[i], true, _TargetTransform, _HomingAngleSpeed);

            // 親離れ設定が有り位置補正している場合、弾の親を解除させる
            AutoReleaseBulletGameObject(bullets[i].gameObject);
        }
        bullets.Clear();
        angles.Clear();
    }

}
