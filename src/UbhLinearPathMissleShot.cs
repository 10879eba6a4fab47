/*
 * Spawns bullets at the positions of the homingfires transforms, makes each fly in from the
 * shooter to its muzzle, and after _MissleDispersion fires them all straight at _CenterAngle.
 * ShotCoroutine collects the bullets, and shotLinearMissile stops their entry tweens, fires them
 * and clears the list. OnDisable resets _Shooting and fires anything still held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

 
[AddComponentMenu("UniBulletHell/Shot Pattern/Linear Path Shot")]
public class UbhLinearPathMissleShot : UbhBaseShot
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
    /// <summary> ショットの角度 </summary>
    [Range(0.0f, 360.0f)]
    public float _CenterAngle = 180.0f;

    //
    //　[Private変数宣言部]
    //
    private Transform _Trans;
    List<UbhBullet> bullets = new List<UbhBullet>();
    private WaitForSeconds betweenWait;
    private WaitForSeconds dispersionWait;
    /// <summary>
    /// Muzzle transforms indexed by bullet number, one needed per bullet up to _BulletNum.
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
        _Shooting = false;
        // Fires the held bullets right away so none stay parked at their muzzles while disabled.
        shotLinearMissile();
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

        if(bulletefx != null)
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
                if (0 < i && 0f < _BetweenDelay)
                {
                    yield return betweenWait;
                }
            }

            // 弾の取得
            var bullet = GetBullet(homingfires[i].position, transform.rotation);

            if (bullet == null)
            {
                break;
            }

            bullets.Add(bullet);
            // With From(), the tween starts at the shooter position value and moves the bullet
            // back to its muzzle over _MissleDispersion seconds.
            bullet.transform.DOLocalMove(_Trans.position, _MissleDispersion).SetEase(Ease.Linear).From();

            // Way数のカウントを進める
            wayIndex++;
        }

        // Matches the entry tween length so the bullets fire about when they reach their muzzles.
        yield return dispersionWait;

        shotLinearMissile();

        // 射撃終了
        FinishedShot();
    }

    private void shotLinearMissile()
    {
        for (var i = 0; i < bullets.Count; i++)
        {
            // 弾を発射
            bullets[i].transform.DOKill();
            ShotBullet(bullets[i], _BulletSpeed, _CenterAngle);

            // 親離れ設定が有り位置補正している場合、弾の親を解除させる
            if(bullets[i] != null)
            {
                AutoReleaseBulletGameObject(bullets[i].gameObject);
            }
        }
        bullets.Clear();
    }
}
