/*
 * Spawns straight-flying missiles at the shooter, tweens them into a spread, then fires them at
 * _CenterAngle. With _BulletNum of six or fewer, fixed layouts for 2, 4 or 6 bullets are used and
 * all bullets fire together after _MissleDispersion. Above six, positions are randomly scattered
 * and each finished tween fires one bullet from the front of the bullets list. OnDisable resets
 * _Shooting and fires anything still held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

[AddComponentMenu("UniBulletHell/Shot Pattern/Linear Missle Shot")]
public class UbhLinearMissleShot : UbhBaseShot
{
    //
    //　[Public変数宣言部]
    //
    /// <summary> 射撃数 </summary>
    public int _WayNum = 2;
    /// <summary> 着弾するまでの時間 </summary>
    public float _MissleDispersion = 1.0f;
    /// <summary> ショットの角度 </summary>
    [Range(0.0f, 360.0f)]
    public float _CenterAngle = 180.0f;
    /// <summary> 弾と弾の間の距離 </summary>
    public float _BetweenDistance = 2.0f;
    /// <summary> 弾を打つ間隔（値が0なら同時に全弾を発射する） </summary>
    public float _NextLineDelay = 0.1f;

    //
    //　[Private変数宣言部]
    //
    private Transform _Trans;
    /// <summary>
    /// Half of _BetweenDistance, the unit for every layout offset below.
    /// </summary>
    private float difX;
    private Vector3 temp = new Vector3(0.0f, 0.0f, 0.0f);
    List<UbhBullet> bullets = new List<UbhBullet>();
    private WaitForSeconds nextLineWait;
    private WaitForSeconds dispersionWait;
    public AudioClip bulletefx;
    //
    //　[Unity組み込みメソッド部]
    //
    protected override void Awake()
    {
        base.Awake();

        _Trans = transform;
        // For example, a _BetweenDistance of 2 gives a difX of 1.
        difX = _BetweenDistance / 2f;
        nextLineWait = new WaitForSeconds(_NextLineDelay);
        dispersionWait = new WaitForSeconds(_MissleDispersion);
    }
    //
    //　[カスタムメソッド部]
    //

    protected override void OnDisable()
    {
        _Shooting = false;
        shotMissle();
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
        // _WayNum must be positive here, which also means a row reset can only happen after at
        // least one bullet.
        if (_BulletNum <= 0 || _BulletSpeed <= 0f || _WayNum <= 0)
        {
            Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed or WayNum is not set.");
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
                if (0f < _NextLineDelay)
                {
                        yield return nextLineWait;
                }
            }

            temp = _Trans.position;

            // 弾の取得
            var bullet = GetBullet(temp, transform.rotation);

            if (bullet == null)
            {
                break;
            }
            // The fixed layouts below match only 2, 4 or 6 bullets; for 1, 3 or 5 no case applies,
            // so each bullet tweens to the shooter position it spawned at.
            if (_BulletNum <= 6)
            {
                // With difX 1, the six bullets land at x offsets -2, +2, -1, +1, -3, +3; slots 2
                // to 5 also sit 1 unit back on z.
                if (_BulletNum == 6)
                {
                    switch(i)
                    {
                        case 0:
                            temp.x -= (difX * 2f);
                            break;

                        case 1:
                            temp.x += (difX * 2f);
                            break;
                        case 2:
                            temp.x -= (difX);
                            temp.z -= (difX);
                            break;
                        case 3:
                            temp.x += (difX);
                            temp.z -= (difX);
                            break;
                        case 4:
                            temp.x -= (difX * 3f);
                            temp.z -= (difX);
                            break;
                        case 5:
                            temp.x += (difX * 3f);
                            temp.z -= (difX);
                            break;

                    }
                }
                else if (_BulletNum == 2)
                {
                    if (i == 0)
                    {
                        temp.x -= difX;
                    }
                    else
                    {
                        temp.x += difX;
                    }
                }
                else if (_BulletNum == 4)
                {
                    switch (i)
                    {
                        case 0:
                            temp.x -= ( difX);
                            break;

                        case 1:
                            temp.x += (difX);
                            break;
                        case 2:
                            temp.x -= (difX * 2f);
                            temp.z -= (difX);
                            break;
                        case 3:
                            temp.x += (difX * 2f);
                            temp.z -= (difX);
                            break;
                        
                    }
                }
                bullets.Add(bullet);
                              
                // This DOMove is duration based and takes _MissleDispersion seconds, the same as
                // the wait before shotMissle, so the bullets arrive about when they fire.
                bullet.transform.DOMove(temp, _MissleDispersion);
                wayIndex++;
            }
            else
            {
                // Even wayIndex values scatter up to 2 units left and odd values up to 2 units
                // right; each also moves back on z by up to 0.4.
                if (wayIndex % 2 == 0)
                {
                    temp.x -= UnityEngine.Random.Range(0f, 2f);
                    temp.z -= UnityEngine.Random.Range(0f, 0.4f);
                }
                else
                {
                    temp.x += UnityEngine.Random.Range(0f, 2f);
                    temp.z -= UnityEngine.Random.Range(0f, 0.4f);
                }
                bullets.Add(bullet);
                // Each finished tween fires the bullet at the front of the list, which is the
                // oldest one still held rather than necessarily the one that just arrived.
                bullet.transform.DOMove(temp, _MissleDispersion).OnComplete(shotMissleOneByOne);
                wayIndex++;
            }
        }
        // Only the fixed-layout path waits and fires as a group; above six bullets, FinishedShot
        // runs while the tweens are still sending bullets off one by one.
        if (_BulletNum <= 6)
        {
            yield return dispersionWait;
            shotMissle();
        }

        // 射撃終了
        FinishedShot();
    }

    private void shotMissle()
    {
        // Fires every held bullet straight at _CenterAngle, then empties the list.
        for (var i=0; i<bullets.Count; i++)
        {
            // 弾を発射
            
            ShotBullet(bullets[i], _BulletSpeed, _CenterAngle);

            // 親離れ設定が有り位置補正している場合、弾の親を解除させる
            AutoReleaseBulletGameObject(bullets[i].gameObject);
        }
        bullets.Clear();
    }
    private void shotMissleOneByOne()
    {
        // The list can already be empty, for example after OnDisable has fired everything before
        // the remaining tweens complete.
        if (bullets.Count == 0)
        {
            return;
        }
        
        var b = bullets[0];
        // Remove deletes the first match, which is the same entry as index 0.
        bullets.Remove(bullets[0]);
        
        ShotBullet(b, _BulletSpeed, _CenterAngle);
        // 親離れ設定が有り位置補正している場合、弾の親を解除させる
        AutoReleaseBulletGameObject(b.gameObject);

    }
}
