/*
 * Fires rows of bullets straight at _CenterAngle, alternating left and right by half of
 * _BetweenDistance, with a pause between rows of _WayNum bullets. A fire light is switched on for
 * the volley and switched off afterwards unless isSupershot is set. The sound is chosen from the
 * shooter's tag: the enemy effect for "Enemy", the player effect otherwise. OnDisable resets
 * _Shooting and turns the light off.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

[AddComponentMenu("UniBulletHell/Shot Pattern/Linear nWay Shot")]
public class UbhLinearNwayShot : UbhBaseShot
{
    //
    //　[Public変数宣言部]
    //
    public GameObject _FireLight;
    /// <summary> 射撃数 </summary>
    public int _WayNum = 2;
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
    private float difX;
    public bool isSupershot;
    public AudioClip bulletefx;
    private Vector3 temp = new Vector3(0.0f, 0.0f, 0.0f);
    private string bullettag = string.Empty;

    //
    //　[Unity組み込みメソッド部]
    //
    protected override void Awake()
    {
        base.Awake();

        _Trans = transform;
        difX = _BetweenDistance / 2f;
        // The tag is read once here, so a tag change after Awake does not change which sound
        // plays.
        bullettag = _Trans.tag;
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

        if (_FireLight != null)
        {
            _FireLight.SetActive(true);
        }
        if (bulletefx != null)
        {
            if (bullettag == "Enemy")
            {
                SoundManager.instance.playEnemyEfx(bulletefx);
            }
            else
            {
                SoundManager.instance.PlayPlayerEfx(bulletefx, false);
            }
        }

        // BulletNum数分ループ
        var wayIndex = 0;
        // Each bullet is fired as soon as it is spawned; only the pause between rows splits the
        // volley.
        for (var i = 0; i < _BulletNum; i++)
        {
            // WayNum数に達したらカウントをリセット
            if (_WayNum <= wayIndex)
            {
                wayIndex = 0;

                // 発射待ち
                if (0f < _NextLineDelay)
                {
                    // Yielding on the started coroutine makes this loop wait until that coroutine
                    // finishes.
                    yield return StartCoroutine(UbhUtil.WaitForSeconds(_NextLineDelay));
                }
            }

            temp = _Trans.position;

            // With _WayNum 2, _BetweenDistance 2 and the shooter at x 0, every row has one bullet
            // at x -1 and one at x +1; with _WayNum 3, wayIndex 0 and 2 both land at x -1.
            if (wayIndex % 2 == 0)
            {
                temp.x -= difX;
            }
            else
            {
                temp.x += difX;
            }
            // 弾の取得
            var bullet = GetBullet(temp, transform.rotation);

            if (bullet == null)
            {
                break;
            }

            // 弾を発射
            ShotBullet(bullet, _BulletSpeed, _CenterAngle);

            // 親離れ設定が有り位置補正している場合、弾の親を解除させる
            AutoReleaseBulletGameObject(bullet.gameObject);

            // Way数のカウントを進める
            wayIndex++;
        }
        // With isSupershot set, the light stays on after the volley ends.
        if (isSupershot == false)
        {
            if (_FireLight != null)
            {
                _FireLight.SetActive(false);
            }
        }
        // 射撃終了
        FinishedShot();
    }
    private void OnDisable()
    {
        // Clears the busy flag so the next Shot can start after re-enabling, and makes sure the
        // light is not left on.
        _Shooting = false;
        if (_FireLight != null)
        {
            _FireLight.SetActive(false);
        }
    }
}
