/*
 * Builds a level's enemy wave queues from Game Data Editor data and drives them one wave at a
 * time. Start reads the level number from the scene name, falling back to 1. It loads the queue,
 * plane-path and level-plane records, resolves a random plane and path for "q" queues, and files
 * each queue into the WaveSyncroPrefabSpawner for its path. CoUpdate waits waitStart seconds, then
 * SpawnNewWave asks each spawner to set up the current wave and records the spawners that did in
 * EliminationSpawnersUnkilled. The next wave starts only after each of them reports back through
 * EliminationSpawnerCompleted, and Win shows the win panel once currentWave passes the number of
 * queue records.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using GameDataEditor;
using GameDataEditor.MiniJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

//调度整个战斗风格

//wavesyncron调度系统
public class WaveController : MonoBehaviour {

    //toggle for testing waves
    public bool enableWaveWarp;
    /// <summary>
    /// Used only together with enableWaveWarp: waves whose index is below CustomStartWave - 1 are
    /// passed over without spawning.
    /// </summary>
    public int CustomStartWave;
    public DOTweenPath[] Paths;
    //array of enemies to spawn
    public Transform[] EnemyPrefabs;

    /// <summary>
    /// Holds the prefab names, parallel to EnemyPrefabs and filled in Start; getEnemyPrefab matches
    /// plane tags against it.
    /// </summary>
    private string[] nameCache;
    /// <summary>
    /// This order must match the path mapping: entries 0–4 serve path IDs 0–4, and entries 5–8
    /// serve path IDs 7, 9, 11 and 13 (see getSpawnerPoint and initSpawnerList).
    /// </summary>
    public Transform[] Spawners;
    private static WaveController _lsInstance;
    public GameUIController gameUIController;
    [HideInInspector]
    public int currentWave;
    public bool CanLoop = true;
    private string LevelName;
    private int levelNum;
    private GDELevelData leveldata;
    private List<GDEQueueData> queueData;
    private GDELevelPlaneData levelPlane;
    private GDEPlanePathData planepath;

    //start up delay before first wave spawned
    public float waitStart = 3;

    /// <summary>
    /// Holds one entry per element of Paths, in the same order, built by InitPath.
    /// </summary>
    public List<EnemyPath> enemyPaths = new List<EnemyPath>();
    [HideInInspector]
    public List<int> totalWaveQueueID = new List<int>();

    private readonly List<WaveSyncroPrefabSpawner> _syncroSpawners = new List<WaveSyncroPrefabSpawner>();
    /// <summary>
    /// Keyed by spawner instance ID, it holds the spawners still busy with the current wave.
    /// Because it is static, every instance shares it, and SpawnNewWave clears it at the start of
    /// each wave.
    /// </summary>
    static readonly Dictionary<int, WaveSyncroPrefabSpawner> EliminationSpawnersUnkilled = new Dictionary<int, WaveSyncroPrefabSpawner>();
    /// <summary>
    /// When true, CoUpdate starts the next wave without waiting for the busy spawners to empty.
    /// </summary>
    static bool _skipCurrentWave;
    bool _hasFirstWaveBeenStarted;
    float _currentWaveLength;
    public UIProgressBar BossHPProgressBar;

    /// <summary>
    /// The interval at which CoUpdate polls for wave completion.
    /// </summary>
    WaitForSeconds preframe = new WaitForSeconds(0.1f);
    WaitForSeconds preEnemyCostTime = new WaitForSeconds(0.3f);

    void Awake()
    {
        // A static field keeps its value across scene loads, so it is reset here for each new
        // level.
        _skipCurrentWave = false;
        _hasFirstWaveBeenStarted = false;
        LevelName = SceneManager.GetActiveScene().name;

        // Every Spawners entry must carry a WaveSyncroPrefabSpawner; the list keeps the Spawners
        // order that initSpawnerList indexes into.
        for (int i = 0; i < Spawners.Length; i++)
        {
            _syncroSpawners.Add(Spawners[i].GetComponent<WaveSyncroPrefabSpawner>());
        
        }
        // Paths are built in Awake so enemyPaths is ready before any spawner spawns an enemy.
        InitPath();
    }

    void Start()
    {
        try
        {
            // A scene named "3" gives level 3. A name that is not a number falls back to level 1.
            levelNum = int.Parse(LevelName);
        }catch (Exception)
        {
            levelNum = 1;
        }
        // A failed lookup is only logged, and execution continues.
        if (!GDEDataManager.DataDictionary.TryGetCustom(getLevelKey(levelNum), out leveldata))
        {
            Debug.LogError("reading level  queue data error!");
        }

        if (!GDEDataManager.DataDictionary.TryGetCustom(getPlanePathKey(levelNum), out planepath))
        {
            Debug.LogError("reading level planepath error!");
        }

        if(!GDEDataManager.DataDictionary.TryGetCustom(getLevelPlaneKey(levelNum), out levelPlane))
        {
            Debug.LogError("reading level levelPlane error!");
        }


        queueData = leveldata.QueueInfo;
        nameCache = new string[EnemyPrefabs.Length];
        for (int i = 0; i < EnemyPrefabs.Length; i++)
        {
            nameCache[i] = EnemyPrefabs[i].name;
        }
		for (int j = 0; j < queueData.Count; j++) {

            LevelQueueInfo queueinfo = new LevelQueueInfo();
            int randomrange;
            string PlaneTag;
            int path;

            // For "q" queues the plane is drawn at random from the level's plane list, and the
            // path from that plane's allowed paths; the integer Random.Range excludes its max, so
            // 3 planes give index 0–2. Other queue types take both values from the record.
            if (queueData[j].QueueType == "q")
            {
                //计划是随机
                randomrange = UnityEngine.Random.Range(0, levelPlane.LevelPlane.Count);

                PlaneTag = levelPlane.LevelPlane[randomrange];

                List<int> singlePath = getPlanePathList(PlaneTag);

                path = singlePath[UnityEngine.Random.Range(0, singlePath.Count)];

            }else{
                PlaneTag = queueData[j].PlaneTag;
                path = queueData[j].Path;
            }
             
            queueinfo.queueID = queueData[j].QueueID;
            queueinfo.PlaneTag = PlaneTag;
            queueinfo.queueType = queueData[j].QueueType;
            queueinfo.queueCount = queueData[j].Count;
            queueinfo.totalTime = queueData[j].TotalTime;
            queueinfo.DelayTime = queueData[j].DelayTime;
            queueinfo.path = path;
            queueinfo.completePercent = queueData[j].CompletePercentage;
            queueinfo.supply = queueData[j].Supply;

            // The queue goes to the spawner for its path; path IDs outside the mapped set are
            // added nowhere.
            initSpawnerList(queueinfo);

            // Several records can share an ID, and together they form one wave spread over their
            // spawners.
            if(!totalWaveQueueID.Contains(queueData[j].QueueID)){
                totalWaveQueueID.Add(queueData[j].QueueID);
            }

        }
        StartCoroutine(CoUpdate());
    }

    /// <summary>
    /// Levels 1–8 map to their own key, and any other number falls back to level 1; the next two
    /// helpers follow the same pattern.
    /// </summary>
    private string getLevelKey(int levelNum)
    {
        switch (levelNum)
        {
            case 1:
				return GDEItemKeys.Level_level1;
            case 2:
				return GDEItemKeys.Level_level2;
            case 3:
				return GDEItemKeys.Level_level3;
            case 4:
				return GDEItemKeys.Level_level4;
            case 5:
				return GDEItemKeys.Level_level5;
            case 6:
				return GDEItemKeys.Level_level6;
            case 7:
				return GDEItemKeys.Level_level7;
            case 8:
				return GDEItemKeys.Level_level8;
            default:
				return GDEItemKeys.Level_level1;
        }
    }

	private string getPlanePathKey(int levelNum)
	{
		switch (levelNum)
		{
			case 1:
				return GDEItemKeys.PlanePath_level01;
			case 2:
				return GDEItemKeys.PlanePath_level02;
			case 3:
				return GDEItemKeys.PlanePath_level03;
			case 4:
				return GDEItemKeys.PlanePath_level04;
			case 5:
				return GDEItemKeys.PlanePath_level05;
			case 6:
				return GDEItemKeys.PlanePath_level06;
			case 7:
				return GDEItemKeys.PlanePath_level07;
			case 8:
				return GDEItemKeys.PlanePath_level08;
			default:
				return GDEItemKeys.PlanePath_level01;

		}
	}

	private string getLevelPlaneKey(int levelNum)
	{
        switch (levelNum)
        {
			case 1:
				return GDEItemKeys.LevelPlane_level_plane1;
			case 2:
				return GDEItemKeys.LevelPlane_level_plane2;
			case 3:
				return GDEItemKeys.LevelPlane_level_plane3;
			case 4:
				return GDEItemKeys.LevelPlane_level_plane4;
			case 5:
				return GDEItemKeys.LevelPlane_level_plane5;
			case 6:
				return GDEItemKeys.LevelPlane_level_plane6;
			case 7:
				return GDEItemKeys.LevelPlane_level_plane7;
			case 8:
				return GDEItemKeys.LevelPlane_level_plane8;
			default:
				return GDEItemKeys.LevelPlane_level_plane1;

        }

	}

    /// <summary>
    /// Maps a small-enemy plane key to its list of allowed path IDs; an unknown name falls back to
    /// smallplane1's list.
    /// </summary>
    private List<int> getPlanePathList(string planename)
    {

        if(planename== GDEItemKeys.SmallEnemy_smallplane1){
            return planepath.smallplane1;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane2)
        {
            return planepath.smallplane2;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane3)
        {
            return planepath.smallplane3;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane4)
        {
            return planepath.smallplane4;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane5 )
        {
            return planepath.smallplane5;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane6)
        {
            return planepath.smallplane6;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane7)
        {
            return planepath.smallplane7;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane8)
        {
            return planepath.smallplane8;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane9)
        {
            return planepath.smallplane9;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane10)
        {
            return planepath.smallplane10;
        }

        if (planename == GDEItemKeys.SmallEnemy_smallplane11)
        {
            return planepath.smallplane11;
        }

        return planepath.smallplane1;
       
    }


    IEnumerator CoUpdate()
    {
        yield return new WaitForSeconds(waitStart);
        if (queueData.Count > 0)
        {
            while (CanLoop)
            {   
                yield return preframe;
                //waiting till this next wave to complete before spawning new wave.
                if (_hasFirstWaveBeenStarted && !_skipCurrentWave && EliminationSpawnersUnkilled.Count > 0)
                    continue;
				bool waveSkipped;
				// Each pass spawns the wave, or skips it under wave warp, and advances
				// currentWave. With warp and CustomStartWave 4, waves 0, 1 and 2 are skipped and
				// wave 3 spawns.
				do
				{
					waveSkipped = SpawnOrSkipNewWave();

					++currentWave;
				} while (waveSkipped);
				
				_hasFirstWaveBeenStarted = true;
				_skipCurrentWave = false;
                
                // This compares against the number of queue records, not distinct IDs. With 5
                // records, Win runs right after the pass that starts wave 5, without waiting for
                // it to be cleared.
                if(currentWave > queueData.Count)
                {   
                    Win();
                    break;
                }
				
            }
        }   
        
    }

    public void Win()
    {
        gameUIController.showWinPanel();
    }

	bool SpawnOrSkipNewWave()
	{
        if (enableWaveWarp && currentWave < CustomStartWave - 1)
			return true;
        
		SpawnNewWave(false);
		return false;
	}

    /// <summary>
    /// Each spawner calls this from SetupNextWave. The warning appears when the current wave is the
    /// last distinct-ID index (e.g. wave 5 of 6 IDs), once per spawner taking part.
    /// </summary>
    public void showWarning()
    {
        if (currentWave == totalWaveQueueID.Count - 1)
        {
            gameUIController.showWarning();
        }
    }

    /// <summary>
    /// The set is cleared, then only spawners that found a queue with a positive count for
    /// currentWave are tracked. If none did, the set stays empty and CoUpdate moves on at its next
    /// poll.
    /// </summary>
    void SpawnNewWave(bool isRestartWave)
    {
        EliminationSpawnersUnkilled.Clear();
        
        for (int i = 0; i < _syncroSpawners.Count; i++)
        {
            if (!_syncroSpawners[i].WaveChange(isRestartWave))
                continue;
            
            EliminationSpawnersUnkilled.Add(_syncroSpawners[i].GetInstanceID(), _syncroSpawners[i]);
        }
    }

    /// <summary>
    /// A spawner may report more than once; removing an ID that is not present is a no-op for
    /// Dictionary.Remove.
    /// </summary>
    public void EliminationSpawnerCompleted(int instanceId)
    {
        EliminationSpawnersUnkilled.Remove(instanceId);
       
    }

    /// <summary>
    /// A DOTweenPath with no waypoints of its own acts as a container whose child paths supply the
    /// single, multi, third and fourth routes. GetComponentsInChildren also returns the parent's
    /// own component, so index 0 is the parent and the children start at 1.
    /// </summary>
    public void InitPath()
    {
        for (int i = 0; i < Paths.Length; i++)
        {
            Vector3[] wps = Paths[i].wps.ToArray();
            EnemyPath path;

            path = new EnemyPath();
            if (wps.Length == 0)
            {
                path.isMultiPath = true;
                path.singlePath = Paths[i].GetComponentsInChildren<DOTweenPath>()[1].wps.ToArray();

                path.multiPath = Paths[i].GetComponentsInChildren<DOTweenPath>()[2].wps.ToArray();

                // A third route is read only when the container has more than two child
                // transforms.
                if (Paths[i].transform.childCount > 2)
                {
                    path.thirdPath = Paths[i].GetComponentsInChildren<DOTweenPath>()[3].wps.ToArray();
                }
                if(Paths[i].name== "11EnemyPath11_1")
                {
                    path.fourthPath = Paths[i].GetComponentsInChildren<DOTweenPath>()[4].wps.ToArray();

                }
            }
            else
            {
                path.isMultiPath = false;
                path.singlePath = Paths[i].wps.ToArray();
            }

            enemyPaths.Add(path);
        }
    }

    /// <summary>
    /// Maps level path IDs 0–4, 7, 9, 11 and 13 to enemyPaths 0–8, and any other ID falls back to
    /// path 0; this is the same table as getSpawnerPoint and initSpawnerList.
    /// </summary>
    public EnemyPath getPath(int pathIndex)
    {

        switch (pathIndex)
        {
            case 0:

                return enemyPaths[0];
            case 1:
                return enemyPaths[1];
            case 2:
                return enemyPaths[2];
            case 3:
                return enemyPaths[3];
            case 4:
                return enemyPaths[4];
            case 7:
                return enemyPaths[5];
            case 9:
                return enemyPaths[6];
            case 11:
                return enemyPaths[7];
            case 13:
                return enemyPaths[8];
            default:
                return enemyPaths[0];
        }

    }

    /// <summary>
    /// Searches linearly by name and returns null when no prefab matches, which makes the calling
    /// spawner stop spawning for good.
    /// </summary>
    public Transform getEnemyPrefab(string PlaneTag)
    {
        for(int i=0;i < EnemyPrefabs.Length; i++)
        {
            if(PlaneTag == nameCache[i])
            {
                return EnemyPrefabs[i];
            }
        }

        return null;

    }

    public int getCurrentWave()
    {
        return currentWave;
    }

    public int getEnemyQueueCount()
    {

        return totalWaveQueueID.Count;

    }

    public Vector3 getSpawnerPoint(int PathId)
    {
        switch (PathId)
        {
            case 0:
                return Spawners[0].position;
            case 1:
                return Spawners[1].position;
            case 2:
                return Spawners[2].position;
            case 3:
                return Spawners[3].position;
            case 4:
                return Spawners[4].position;
            case 7:
                return Spawners[5].position;
            case 9:
                return Spawners[6].position;
            case 11:
                return Spawners[7].position;
            case 13:
                return Spawners[8].position;

            default:

                return Spawners[0].position;
        }
    }
    /// <summary>
    /// A path ID missing from this table means the queue is filed nowhere and never spawns.
    /// </summary>
    private void initSpawnerList(LevelQueueInfo levelqueueinfo)
    {
        switch (levelqueueinfo.path)
        {
            case 0:
                _syncroSpawners[0].queueinfoList.Add(levelqueueinfo);
                break;
            case 1:
                _syncroSpawners[1].queueinfoList.Add(levelqueueinfo);
                break;
            case 2:
                _syncroSpawners[2].queueinfoList.Add(levelqueueinfo);
                break;
            case 3:
                _syncroSpawners[3].queueinfoList.Add(levelqueueinfo);
                break;
            case 4:
                _syncroSpawners[4].queueinfoList.Add(levelqueueinfo);
                break;
            case 7:
                _syncroSpawners[5].queueinfoList.Add(levelqueueinfo);
                break;
            case 9:
                _syncroSpawners[6].queueinfoList.Add(levelqueueinfo);
                break;
            case 11:
                _syncroSpawners[7].queueinfoList.Add(levelqueueinfo);
                break;
            case 13:
                _syncroSpawners[8].queueinfoList.Add(levelqueueinfo);
                break;
            default:
                break;
        }
    }


}
