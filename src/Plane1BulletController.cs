using UnityEngine;

/// <summary>
/// The plane's guns: one shot controller per bullet level for each Bullet_type, and one super shot
/// per Bullet_type. Type and level are kept in GameDataSingleton.
/// </summary>
public class Plane1BulletController : MonoBehaviour
{
    public UbhShotCtrl[] Type1Shots;
    public UbhShotCtrl[] Type2Shots;
    public UbhShotCtrl[] Type3Shots;
    /// <summary>
    /// Indexed by Bullet_type; switched on while the super weapon fires.
    /// </summary>
    public GameObject[] SuperShots;
    public Transform BombPrefab;

    public const int MaxBulletLevel = 5;

    private UbhShotCtrl currentShot;

    void OnSpawned()
    {
        startShot();
    }

    /// <summary>
    /// Fires the shot of the current type and level, and only that one.
    /// </summary>
    public void startShot()
    {
        stopShot();
        currentShot = ShotsOf(Singleton<GameDataSingleton>.Instance.getSelectBulletType())[Singleton<GameDataSingleton>.Instance.getBulletLevel()];
        currentShot.gameObject.SetActive(true);
        currentShot.StartShotRoutine();
    }

    public void stopShot()
    {
        foreach (UbhShotCtrl[] shots in new[] { Type1Shots, Type2Shots, Type3Shots })
            for (int i = 0; i < shots.Length; i++)
            {
                shots[i].StopShotRoutine();
                shots[i].gameObject.SetActive(false);
            }
        currentShot = null;
    }

    private UbhShotCtrl[] ShotsOf(Bullet_type type)
    {
        switch (type)
        {
            case Bullet_type.Type2:
                return Type2Shots;
            case Bullet_type.Type3:
                return Type3Shots;
            default:
                return Type1Shots;
        }
    }

    public void ShotSuperBulletByType()
    {
        GameObject super = SuperShots[(int)Singleton<GameDataSingleton>.Instance.getSelectBulletType()];
        super.SetActive(true);
        UbhShotCtrl ctrl = super.GetComponent<UbhShotCtrl>();
        if (ctrl != null)
            ctrl.StartShotRoutine();
    }

    /// <summary>
    /// Turns every super shot off, so one started before a Bullet_type change stops too.
    /// </summary>
    public void FinishSuperBulletByType()
    {
        foreach (GameObject super in SuperShots)
            super.SetActive(false);
    }

    public void Debug_UpgradeBullet()
    {
        SetBulletLevel(Singleton<GameDataSingleton>.Instance.getBulletLevel() + 1);
    }

    public void Debug_DegradeBullet()
    {
        SetBulletLevel(Singleton<GameDataSingleton>.Instance.getBulletLevel() - 1);
    }

    private void SetBulletLevel(int level)
    {
        Singleton<GameDataSingleton>.Instance.setBulletLevel(Mathf.Clamp(level, 0, MaxBulletLevel));
        if (currentShot != null)
            startShot();
    }

    /// <summary>
    /// Moves on to the next Bullet_type, after Type3 back to Type1.
    /// </summary>
    public void Debug_changeBullet()
    {
        Bullet_type next = (Bullet_type)(((int)Singleton<GameDataSingleton>.Instance.getSelectBulletType() + 1) % 3);
        Singleton<GameDataSingleton>.Instance.setSelectBulletType(next);
        if (currentShot != null)
            startShot();
    }
}
