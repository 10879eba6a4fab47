using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using PathologicalGames;

public class GameDataManager : MonoBehaviour
{

    private GDESmallListData smallListData;
    private GDEMiddleListData middleListData;
    private GDEBossListData bossListData;
    private GDETwoerListData towerListData;
    private GDEScoreData scoreData;

    private List<GDESmallEnemyData> smallList;
    private List<GDEMiddleEnemyData> middleList;
    private List<GDEBossEnemyData> bossList;
    private List<GDETwoerEnemyData> towerList;

    private Transform playerInstance;

    [HideInInspector]
    public List<Killable> EnemyList = new List<Killable>();

    private SpawnPool _poolManager;

    [HideInInspector]
    public int Gem1Score;
    [HideInInspector]
    public int Gem2Score;
    [HideInInspector]
    public int Gem3Score;
    [HideInInspector]
    public int LifeScore;
    [HideInInspector]
    public int BombScore;
    [HideInInspector]
    public int BulletScore;

    private int Gem1Count;
    private int Gem2Count;
    private int Gem3Count;
    private int BulletCount;


    public GameObject[] Playerprefab;
    public Transform PlaneSpawnFrom;



    void Awake()
    {
        GDEDataManager.Init("gde_data");

        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.SmallList_SmallEnemyList, out smallListData))
        {

        }
        smallList = smallListData.SmallEnemyData;


        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.MiddleList_MiddleEnemyList, out middleListData))
        {

        }
        middleList = middleListData.MiddleEnemyData;

        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.BossList_BossEnemyList, out bossListData))
        {

        }
        bossList = bossListData.BossEnemyData;


        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.Score_Score, out scoreData))
        {

        }

        if (!GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.TwoerList_TwoerEnemyList, out towerListData))
        {

        }

        towerList = towerListData.TwoerEnemyData;




        Gem1Score = scoreData.Gem1;
        Gem2Score = scoreData.Gem2;
        Gem3Score = scoreData.Gem3;
        LifeScore = scoreData.Life;
        BombScore = scoreData.Bomb;
        BulletScore = scoreData.Bullet;
    }

    // Use this for initialization
    void Start()
    {
        _poolManager = PoolManager.Pools["myPool"];
        Invoke("SpawnPlayer", 0.5f);


    }


    private void SpawnPlayer()
    {
#if UNITY_ANDROID

        GoogleAnalytics.Client.SendEventHit("UsePlane",
                                            "select plane",
                                            Singleton<GameDataSingleton>.Instance.getSelectPlayerType().ToString());
#endif
        switch (Singleton<GameDataSingleton>.Instance.getSelectPlayerType())
        {

            case PlayerType.PlayerPlane1:

                _poolManager.Spawn(Playerprefab[0], Playerprefab[0].transform.position, Quaternion.identity);
                break;
            case PlayerType.PlayerPlane2:

                _poolManager.Spawn(Playerprefab[1], Playerprefab[1].transform.position, Quaternion.identity);
                break;
            case PlayerType.PlayerPlane3:

                _poolManager.Spawn(Playerprefab[2], Playerprefab[2].transform.position, Quaternion.identity);
                break;
            default:
                _poolManager.Spawn(Playerprefab[0], Playerprefab[0].transform.position, Quaternion.identity);
                break;
        }
    }

    public GDESmallEnemyData getSmallEnemyData(string name)
    {

        if (name == GDEItemKeys.SmallEnemy_smallplane1)
        {
            return smallList[0];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane2)
        {
            return smallList[1];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane3)
        {
            return smallList[2];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane4)
        {
            return smallList[3];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane5)
        {
            return smallList[4];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane6)
        {
            return smallList[5];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane7)
        {
            return smallList[6];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane8)
        {
            return smallList[7];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane9)
        {
            return smallList[8];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane10)
        {
            return smallList[9];
        }
        else if (name == GDEItemKeys.SmallEnemy_smallplane11)
        {
            return smallList[10];
        }

        return smallList[0];
    }


    public GDEMiddleEnemyData getMiddleEnemyData(string name)
    {
        if (name == GDEItemKeys.MiddleEnemy_middleplane1)
        {
            return middleList[0];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane2)
        {
            return middleList[1];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane3)
        {
            return middleList[2];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane4)
        {
            return middleList[3];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane5)
        {
            return middleList[4];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane6)
        {
            return middleList[5];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane7)
        {
            return middleList[6];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane8)
        {
            return middleList[7];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane9)
        {
            return middleList[8];
        }
        else if (name == GDEItemKeys.MiddleEnemy_middleplane10)
        {
            return middleList[9];
        }

        return middleList[0];
    }


    public GDEBossEnemyData getBossEnemyData(string name)
    {
        if (name == GDEItemKeys.BossEnemy_boss1)
        {
            return bossList[0];
        }
        else if (name == GDEItemKeys.BossEnemy_boss2)
        {
            return bossList[1];
        }
        else if (name == GDEItemKeys.BossEnemy_boss3)
        {
            return bossList[2];
        }
        else if (name == GDEItemKeys.BossEnemy_boss4)
        {
            return bossList[3];
        }
        else if (name == GDEItemKeys.BossEnemy_boss5)
        {
            return bossList[4];
        }
        else if (name == GDEItemKeys.BossEnemy_boss6)
        {
            return bossList[5];
        }
        else if (name == GDEItemKeys.BossEnemy_boss7)
        {
            return bossList[6];
        }
        else if (name == GDEItemKeys.BossEnemy_boss8)
        {
            return bossList[7];
        }
        return bossList[0];
    }


    public GDETwoerEnemyData getTowerEnemyData(string name)
    {

        if (name == GDEItemKeys.TwoerEnemy_Tower1)
        {
            return towerList[0];
        }
        else if (name == GDEItemKeys.TwoerEnemy_Tower2)
        {
            return towerList[1];
        }
        else if (name == GDEItemKeys.TwoerEnemy_Tower3)
        {
            return towerList[2];
        }


        return towerList[0];

    }



    public Transform getPlayerInstance()
    {
        return playerInstance;
    }

    public void setPlayerInstance(Transform current_player)
    {
        playerInstance = current_player;
    }



    public void AddSuppleCount(SupplyType supply)
    {
        switch (supply)
        {

            case SupplyType.Gem1:
                Gem1Count++;
                break;
            case SupplyType.Gem2:
                Gem2Count++;
                break;
            case SupplyType.Gem3:
                Gem3Count++;
                break;
            case SupplyType.Bullet:
                BulletCount++;
                break;
        }

    }

    public int getSuppleCount(SupplyType supply)
    {
        switch (supply)
        {

            case SupplyType.Gem1:
                return Gem1Count;
            case SupplyType.Gem2:
                return Gem2Count;
            case SupplyType.Gem3:
                return Gem3Count;
            case SupplyType.Bullet:
                return BulletCount;
        }
        return 0;
    }

}
