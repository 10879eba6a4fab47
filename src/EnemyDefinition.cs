using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

/// <summary>
/// What an enemy is: its kind, its data (HP, score, speed, boss phases and supplies) for the current
/// difficulty, and its flight along a path.
/// </summary>
public class EnemyDefinition : MonoBehaviour
{
    public EnemyType enemyType;
    public EnemyTag enemyTag;
    public bool isSupply;
    [HideInInspector]
    public int MiddleEnemySupply;
    [HideInInspector]
    public int BossSupplyBullet;
    [HideInInspector]
    public int BossSupplyGem;
    [HideInInspector]
    public BossStatus bossStatus;
    /// <summary>
    /// One shot controller per boss phase.
    /// </summary>
    public UbhShotCtrl[] _BossShot;
    [HideInInspector]
    public WaveSyncroPrefabSpawner SourceSpawner;

    private GameDataManager gameDataManager;
    private int hp;
    private int score;
    private float speed;
    private List<int> bossHP;

    /// <summary>
    /// Reads this kind's data at the current difficulty. The number in enemyTag is the number of its
    /// data item (S3 is smallplane3). A boss starts at Status1 with only its first shot on.
    /// </summary>
    public void Init()
    {
        if (gameDataManager == null)
            gameDataManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<GameDataManager>();
        Level_Difficult difficult = Singleton<GameDataSingleton>.Instance.getCurrentDifficult();
        string number = enemyTag.ToString().Substring(1);
        switch (enemyType)
        {
            case EnemyType.SMALLENEMY:
                GameDataEditor.GDESmallEnemyData small = gameDataManager.getSmallEnemyData("smallplane" + number);
                hp = PickHP(difficult, small.EasyHP, small.HP, small.HardHP);
                score = small.SCORE;
                speed = small.SPEED;
                break;
            case EnemyType.MIDDLEENEMY:
                GameDataEditor.GDEMiddleEnemyData middle = gameDataManager.getMiddleEnemyData("middleplane" + number);
                hp = PickHP(difficult, middle.EasyHP, middle.HP, middle.HardHP);
                score = middle.SCORE;
                speed = middle.SPEED;
                break;
            case EnemyType.TWOER:
                GameDataEditor.GDETwoerEnemyData tower = gameDataManager.getTowerEnemyData("Tower" + number);
                hp = PickHP(difficult, tower.EasyHP, tower.HP, tower.HardHP);
                score = tower.SCORE;
                speed = tower.SPEED;
                break;
            case EnemyType.BOSSENEMY:
                GameDataEditor.GDEBossEnemyData boss = gameDataManager.getBossEnemyData("boss" + number);
                bossHP = difficult == Level_Difficult.Easy ? boss.EasyHP : difficult == Level_Difficult.Hard ? boss.HardHP : boss.HP;
                score = boss.SCORE;
                speed = boss.SPEED;
                BossSupplyBullet = boss.BOSSSUPPLYBULLET;
                BossSupplyGem = boss.BOSSSUPPLYGEM;
                bossStatus = BossStatus.Status1;
                for (int i = 1; i < _BossShot.Length; i++)
                    _BossShot[i].gameObject.SetActive(false);
                _BossShot[0].gameObject.SetActive(true);
                _BossShot[0].StartShotRoutine();
                break;
        }
    }

    private int PickHP(Level_Difficult difficult, int easyHP, int normalHP, int hardHP)
    {
        if (difficult == Level_Difficult.Easy)
            return easyHP;
        if (difficult == Level_Difficult.Hard)
            return hardHP;
        return normalHP;
    }

    public int getEnemyHp()
    {
        return hp;
    }

    public int getTotalBossHP()
    {
        int total = 0;
        for (int i = 0; i < bossHP.Count; i++)
            total += bossHP[i];
        return total;
    }

    public List<int> getBossHP()
    {
        return bossHP;
    }

    public int getScore()
    {
        return score;
    }

    /// <summary>
    /// Flies the path at SPEED units a second, a multi-path's legs one after another. At the end an
    /// enemy goes back to the pool without score; a boss stays where it is.
    /// </summary>
    public void StartMove(EnemyPath path)
    {
        List<Vector3[]> legs = new List<Vector3[]>();
        legs.Add(path.singlePath);
        if (path.isMultiPath)
        {
            legs.Add(path.multiPath);
            if (path.thirdPath != null)
                legs.Add(path.thirdPath);
            if (path.fourthPath != null)
                legs.Add(path.fourthPath);
        }
        MoveAlong(legs, 0);
    }

    private void MoveAlong(List<Vector3[]> legs, int leg)
    {
        transform.DOPath(legs[leg], speed, PathType.Linear).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            if (leg + 1 < legs.Count)
                MoveAlong(legs, leg + 1);
            else if (enemyType != EnemyType.BOSSENEMY)
                PoolManager.Pools["myPool"].Despawn(transform);
        });
    }
}
