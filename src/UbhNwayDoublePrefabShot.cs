/*
 * Fires an n-way fan spread around _CenterAngle, drawing each bullet from one of two prefabs
 * through GetMulitBullet. Within every group of _WayNum bullets, the last two use the first prefab
 * and the rest use the second. Groups are separated by _NextLineDelay, and a fire light stays on
 * afterwards only when isSupershot is set. OnDisable resets _Shooting and turns the light off.
 */
using UnityEngine;
using System.Collections; 

[AddComponentMenu("UniBulletHell/Shot Pattern/Double prefab nWay Shot")]
public class UbhNwayDoublePrefabShot : UbhBaseShot
{
    //
    //　[Public変数宣言部]
    //
    /// <summary> 射撃数（例えば値が7なら7WAYショットになる） </summary>
    public int _WayNum = 5;
    /// <summary> ショットの角度 </summary>
    [Range(0.0f, 360.0f)]
    public float _CenterAngle = 180.0f;
    /// <summary> 弾と弾の角度の間隔 </summary>
    [Range(0.0f, 360.0f)]
    public float _BetweenAngle = 10.0f;
    /// <summary> 弾を打つ間隔（値が0なら同時に全弾を発射する） </summary>
    public float _NextLineDelay = 0.1f;
    public GameObject _FireLight;
    public bool isSupershot;

    //
    //　[Unity組み込みメソッド部]
    //
    protected override void Awake()
    {
        base.Awake();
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

    public AudioClip bulletefx;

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
        if(bulletefx != null)
        {
            SoundManager.instance.PlayPlayerEfx(bulletefx, false );
        }
        if (_FireLight != null)
        {
            _FireLight.SetActive(true);
        }
        // BulletNum数分ループ
        var wayIndex = 0;
        var LineIndex = 1;
        for (var i = 0; i < _BulletNum; i++)
        {
            // WayNum数に達したらカウントをリセット
            if (_WayNum <= wayIndex)
            {
                wayIndex = 0;

                // 発射待ち
                if (0f < _NextLineDelay)
                {
                    yield return StartCoroutine(UbhUtil.WaitForSeconds(_NextLineDelay));
                }

                LineIndex++;
            }
            bool isSecond = false;
            // Because groups are _WayNum long, these tests pick the last two bullets of each
            // group; with _WayNum 5, bullets 3, 4, 8 and 9 get false and the others true, while
            // with _WayNum 1 or 2 every bullet gets false.
            if ((i + 2) % _WayNum == 0 || (i + 1) % _WayNum == 0)
            {
                isSecond = false;
            }
            else
            {
                isSecond = true;
            }

            // 弾の取得
            var bullet = GetMulitBullet(transform.position, transform.rotation, isSecond); 

            if (bullet == null)
            {
                break;
            }

            // 弾を発射する角度を取得（移動向きを考慮するならtransform.eulerAngles.zを足す）
            var baseAngle = _WayNum % 2 == 0 ? _CenterAngle - _BetweenAngle / 2f : _CenterAngle;
            // The angle is worked out from wayIndex, so every group repeats the same fan.
            var angle = UbhUtil.GetShiftedAngle(wayIndex, baseAngle, _BetweenAngle);

            // 弾を発射
            ShotBullet(bullet, _BulletSpeed, angle);

            // 親離れ設定が有り位置補正している場合、弾の親を解除させる
            AutoReleaseBulletGameObject(bullet.gameObject);

            // Way数のカウントを進める
            wayIndex++;
        }
        // The light is switched off only for normal shots; with isSupershot it stays lit.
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
        // Clears the busy flag so Shot works again after re-enabling, and turns the light off.
        _Shooting = false;
        if (_FireLight != null)
        {
            _FireLight.SetActive(false);
        }
    }
}
