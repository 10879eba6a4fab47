/*
 * Spawns a volley of missiles at small offsets around the shooter, moves each one outward, then
 * after a pause launches them all as homing shots at a target. ShotCoroutine fills bullets and
 * angles in step, one entry each per spawned bullet, and shotHomingMissile reads them by the same
 * index, then clears both. _Shooting stops a second volley from starting while one runs, and
 * FinishedShot ends the volley after the launch. The target is looked up again by tag whenever it
 * is missing or inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

[AddComponentMenu("UniBulletHell/Shot Pattern/Homing Missile Shot")]
public class UbhHomingMissileShot : UbhBaseShot
{
    //
    //　[Public変数宣言部]
    //
    /// <summary> 射撃数 </summary>
    public int _WayNum = 2;
    /// <summary> 着弾するまでの時間 </summary>
    public float _MissleDispersion = 1.0f;
    /// <summary> 弾を打つ間隔（値が0なら同時に全弾を発射する） </summary>
    public float _BetweenDelay = 0.1f;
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
    /// <summary>
    /// Scratch vector reused for each bullet: it first holds the spawn point, then has the outward
    /// offset added to become the tween destination.
    /// </summary>
    private Vector3 temp = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Bullets spawned in the current volley and waiting for launch; each index matches the same
    /// index in angles.
    /// </summary>
    List<UbhBullet> bullets = new List<UbhBullet>();
    private List<float> angles = new List<float>();
    private WaitForSeconds betweenWait;
    private WaitForSeconds dispersionWait;

    //
    //　[Unity組み込みメソッド部]
    //
    protected override void Awake()
    {
        base.Awake();

        _Trans = transform;
        // Both waits are built once here, so changing _BetweenDelay or _MissleDispersion after
        // Awake does not change the pauses.
        betweenWait = new WaitForSeconds(_BetweenDelay);
        dispersionWait = new WaitForSeconds(_MissleDispersion);
    }
    //
    //　[カスタムメソッド部]
    //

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
        // Refuses to shoot when there is nothing to spawn or the speed would be zero or negative.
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

        // BulletNum数分ループ
        var wayIndex = 0;
        // Bullets come out in groups of _WayNum, with a _BetweenDelay pause before each new group;
        // for example, _BulletNum 4 and _WayNum 2 spawn bullets 0 and 1, wait, then spawn bullets
        // 2 and 3.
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

            // 弾の発射位置を取得
            temp = _Trans.position;
            // Spawn offsets depend on the bullet index i, not on wayIndex; with _WayNum 2 and the
            // shooter at (0,0,0), bullet 0 spawns at (0.3,0,-0.5) and every later bullet at
            // (-0.3,0,-0.5).
            if (_WayNum == 2)
            {
                if(i == 0)
                {
                    temp.x += +0.3f;
                    temp.z -= 0.5f;
                }
                else
                {
                    temp.x -= +0.3f;
                    temp.z -= 0.5f;
                }

            }
            else if (_WayNum == 3)
            {
                if (i == 0)
                {
                    temp.x += +0.3f;
                    temp.z -= 0.5f;
                }
                else if (i == 1)
                {
                    temp.z -= 0.5f;
                }
                else
                {
                    temp.x -= +0.3f;
                    temp.z -= 0.5f;
                }

            }
            else
            {
                if (i == 0)
                {
                    temp.x += +0.3f;
                    temp.z -= 0.5f;
                }
                else if (i == 1)
                {
                    temp.x += +0.2f;
                    temp.z -= 0.5f;
                }
                else if (i == 2)
                {
                    temp.x -= +0.2f;
                    temp.z -= 0.5f;
                }
                else
                {
                    temp.x -= +0.3f;
                    temp.z -= 0.5f;

                }
            }

            // 弾の取得
            var bullet = GetBullet(temp, _Trans.rotation);

            // No bullet was available, so the volley stops here and only the bullets already
            // collected are launched.
            if (bullet == null)
            {
                break;
            }

            // A second offset is added on top of the spawn point to get the destination; for
            // bullet 0 with _WayNum 2, (0.3,0,-0.5) becomes (1.3,0,-2.5).
            if (_WayNum == 2)
            {
                if (i == 0)
                {
                    temp.x += +1f;
                    temp.z -= 2f;
                }
                else
                {
                    temp.x -= +1f;
                    temp.z -= 2f;
                }

            }
            else if (_WayNum == 3)
            {
                if (i == 0)
                {
                    temp.x += +1f;
                    temp.z -= 2f;
                }
                else if (i == 1)
                {
                    temp.z -= 2f;
                }
                else
                {
                    temp.x -= +1f; 
                    temp.z -= 2f;
                }

            }
            else
            {
                if (i == 0)
                {
                    temp.x += +1f;
                    temp.z -= 2f;
                }
                else if (i == 1)
                {
                    temp.x += +0.5f;
                    temp.z -= 2f;
                }
                else if (i == 2)
                {
                    temp.x -= +0.5f;
                    temp.z -= 2f;
                }
                else
                {
                    temp.x -= +1f;
                    temp.z -= 2f;

                }
            }

            bullets.Add(bullet);
            // SetSpeedBased makes DOTween read _BulletSpeed as units per second rather than as a
            // duration, so farther destinations take longer.
            bullet.transform.DOMove(temp, _BulletSpeed).SetEase(Ease.Linear).SetSpeedBased();

            // The target is looked up again by tag only when tag lookup is on and the current
            // target is null or its GameObject is inactive.
            if (_SetTargetFromTag && (_TargetTransform == null || !_TargetTransform.gameObject.activeSelf))
            {
                _TargetTransform = UbhUtil.GetTransformFromTagName(_TargetTagName);
                if(_TargetTransform != null)
                {
                    Debug.Log(_TargetTransform.name);
                }
            }

            // The angle is taken from the shooter to the target along ShotCtrl._AxisMove, so it
            // reflects the target at spawn time, not at launch.
            var angle = UbhUtil.GetAngleFromTwoPosition(_Trans, _TargetTransform, ShotCtrl._AxisMove);
            angles.Add(angle);

            // Way数のカウントを進める
            wayIndex++;
        }

        // Gives the outward tweens time to play before every missile is launched together.
        yield return dispersionWait;

        shotHomingMissile();

        // 射撃終了
        FinishedShot();
    }

    private void shotHomingMissile()
    {
        // Launches each held bullet in homing mode toward _TargetTransform, passing the same index
        // into angles for its starting direction.
        for(var i=0; i<bullets.Count; i++)
        {
            // 弾を発射
            
            ShotBullet(bullets[i], _BulletSpeed, angles[i], true, _TargetTransform, _HomingAngleSpeed);

            // 親離れ設定が有り位置補正している場合、弾の親を解除させる
            AutoReleaseBulletGameObject(bullets[i].gameObject);
        }
        // Both lists are emptied so the next volley starts with matching, empty lists.
        bullets.Clear();
        angles.Clear();
    }

}
