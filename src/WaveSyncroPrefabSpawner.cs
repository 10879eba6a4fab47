/*
 * Spawns the enemies of one path, wave by wave. WaveController fills queueinfoList and calls
 * WaveChange for each wave, and SetupNextWave picks the queue whose ID equals currentWave and
 * resets the counters. Update then spawns from the "myPool" pool once the queue's delay has
 * passed, spacing spawns totalTime/queueCount apart and sending each enemy along the controller's
 * path. As members are removed through RemoveSpawnedMember, it reports completion to
 * WaveController once all are gone, or once the removal quota is met when completePercent is below
 * 100.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using PathologicalGames;

//精英怪调度器（调度的是战斗波次而不是怪物）
public class WaveSyncroPrefabSpawner : MonoBehaviour {
    
    private WaveController waveController;
    private LevelQueueInfo queue;
    /// <summary>
    /// Becomes false for good when the plane tag has no prefab; after that the spawner ignores all
    /// later waves.
    /// </summary>
    bool _spawnerValid;

    int _currentWaveSize = 0;
    bool _settingUpWave;

    bool _waveFinishedSpawning;

    float _waveStartTime;
    float _lastSpawnTime;
    float _singleSpawnTime;
    int _countSpawned = 0;
    int _itemsToCompleteWave = 0;
    float _currentWaveLength;

    readonly List<Transform> _spawnedWaveMembers = new List<Transform>();

    int _instanceId;
    public List<LevelQueueInfo> queueinfoList = new List<LevelQueueInfo>();
    private SpawnPool _pool;
    private Transform _enemy;
    private int _pathIndex;
    //获得引用，缓存


    private Transform _trans;
    /// <summary>
    /// Holds the totalTime of the last "q" queue this spawner set up, which is subtracted from the
    /// delay of the next "q" queue.
    /// </summary>
    private float lastDelayTime;
    private EnemyDefinition ed;

    void Awake()
    {
        _trans = transform;
        _instanceId = GetInstanceID();
        _spawnerValid = true;
        _waveFinishedSpawning = true;
        waveController = GameObject.FindGameObjectWithTag("WaveController").GetComponent<WaveController>();
    }
    void Start()
    {
        _pool = PoolManager.Pools["myPool"];	
    }
    void Update()
    {
        if(queue == null || !_spawnerValid || _settingUpWave)
            return;

        // Completion is checked every frame, not only when members are removed.
        StartNextEliminationWave();
		
        // Returns while the wave is fully spawned, while the queue delay has not yet passed since
        // setup, or while the spawn interval has not passed. The interval check applies only when
        // the interval is longer than a frame, because && binds tighter than ||.
        if(_waveFinishedSpawning || Time.time - _waveStartTime < queue.DelayTime || Time.time - _lastSpawnTime <= _singleSpawnTime && _singleSpawnTime > Time.deltaTime)
            return;
		
        int spawnPerFrame = 1;	
		
        // Spawning faster than the frame rate is batched: an interval of 0.005 s in a 0.016 s
        // frame gives ceil(3.2) = 4 spawns, and an interval of 0 spawns the whole wave at once.
        if(_singleSpawnTime < Time.deltaTime)
        {
            if(_singleSpawnTime == 0)
            {			
                spawnPerFrame = _currentWaveSize;
            }
            else
            {
                spawnPerFrame = (int)Math.Ceiling(Time.deltaTime / _singleSpawnTime);
            }
        }

        for(int i = 0; i < spawnPerFrame && !_waveFinishedSpawning; i++)
        {
            SpawnOne();
            if(_countSpawned >= _currentWaveSize)
            {
                _waveFinishedSpawning = true;
            }
            _lastSpawnTime = Time.time;		
        }
			
    }
	
    /// <summary>
    /// Returns true only when a queue for the current wave with a positive count was set up;
    /// WaveController tracks only those spawners.
    /// </summary>
    public bool WaveChange(bool isRestart)
    {   
        if(!_spawnerValid)
            return false;

        bool setupCompleted = SetupNextWave(true,isRestart);
        if(!setupCompleted)
            return false;

        return true;
    }
	
    void StartNextEliminationWave()
    {
        if( queue == null || !_spawnerValid || !_waveFinishedSpawning )
            return;
		
        bool finishedWaveSpawn = _spawnedWaveMembers.Count == 0;
		
        // Below 100%, the wave counts as done once the quota reaches zero. The quota is the wave
        // size times completePercent / 100, truncated to int, so about 5 removals for 10 members
        // at 50%.
        if( queue.completePercent < 100 && _itemsToCompleteWave <= 0 )
            finishedWaveSpawn = true;
		
        if(!finishedWaveSpawn)
        {
            return;
        }

        // This can fire repeatedly for the same wave, since it is checked every frame until the
        // next setup.
        waveController.EliminationSpawnerCompleted(_instanceId);
    }

    bool SetupNextWave(bool scanForWave, bool isRestart)
    {
        // On a restart the current queue is kept and only the counters below are reset.
        if (scanForWave && !isRestart) {
            _settingUpWave = true;
            queue = FindWave(waveController.currentWave);
            if(queue != null && queue.queueType == "q")
            {
                // The delay is cut by the previous "q" queue's totalTime, with a floor of 1 s: a
                // delay of 10 after a total of 4 becomes 6, and a delay of 3 becomes 1. This
                // rewrites DelayTime on the stored queue itself.
                queue.DelayTime = queue.DelayTime - lastDelayTime < 1 ? 1 : queue.DelayTime - lastDelayTime ;
                lastDelayTime = queue.totalTime;
            }
            // These early returns leave _settingUpWave true, so Update stays idle until a later
            // wave is set up.
            if (queue == null)
                return false; 
            
            if (queue.queueCount <= 0)
                return false;
        }

        _settingUpWave = false;
        _spawnedWaveMembers.Clear();

        _currentWaveSize = queue.queueCount;
        _currentWaveLength = queue.totalTime;
        _itemsToCompleteWave = (int)(_currentWaveSize * queue.completePercent * 0.01f);

        _waveStartTime = Time.time;
        _waveFinishedSpawning = false;
        _countSpawned = 0;

        // The gap between spawns: 10 s over 5 enemies gives 2 s.
        _singleSpawnTime = _currentWaveLength / _currentWaveSize;

        waveController.showWarning();

        return true;
    }
    
    public LevelQueueInfo FindWave(int waveToMatch)
    {
        for (int i = 0; i < queueinfoList.Count; i++)
        {
            if (queueinfoList[i].queueID != waveToMatch)
                continue;
            
            return (queueinfoList[i]);
        }
        return null;
    }

	/// <summary>
	/// Each spawned enemy gets this spawner as SourceSpawner and the queue's supply value, and
	/// starts moving along the path for the queue's path ID.
	/// </summary>
	Transform SpawnOne()
    {
        if(queue == null)
            return null;
        
        _enemy = waveController.getEnemyPrefab(queue.PlaneTag);

        _pathIndex = queue.path;

        if(_enemy == null)
        {
            _spawnerValid = false;
            return null; 
        } 


        Vector3 _placeToSpawn = waveController.getSpawnerPoint(_pathIndex);

        Transform obj = SpawnWaveItem(_enemy, _placeToSpawn);

        if (obj == null)
            return null; 

        ed = obj.GetComponent<EnemyDefinition>();
        ed.SourceSpawner = this;
        ed.MiddleEnemySupply = queue.supply;
        ed.StartMove(waveController.getPath(_pathIndex));
        

        _spawnedWaveMembers.Add( obj );
        _countSpawned++;


        return obj;
    }
	
    /// <summary>
    /// True when no active member is within 5 units of this spawner.
    /// </summary>
    protected virtual bool CanSpawnOne()
    {
        return SpawnedMembersAreAllBeyondDistance(_trans, _spawnedWaveMembers, 5);
    }
	
    /// <summary>
    /// Only a tracked member lowers the quota, and only once; completion is rechecked either way.
    /// </summary>
    public void RemoveSpawnedMember(Transform transMember)
    {
        if( _spawnedWaveMembers.Count == 0 )
            return;

        if(_spawnedWaveMembers.Contains(transMember))
        {
            _spawnedWaveMembers.Remove(transMember);
            _itemsToCompleteWave -= 1;
        }
        StartNextEliminationWave();
    }
	
    public List<Transform> SpawnedWaveMembers
    {
        get
        {
            return _spawnedWaveMembers;
        }
    }

	protected virtual Transform SpawnWaveItem(Transform prefabToSpawn, Vector3 spawnPosition)
	{
		return _pool.Spawn( prefabToSpawn, spawnPosition, Quaternion.identity);
	}

    /// <summary>
    /// Compares squared distances to avoid square roots. Null or inactive members are ignored, so
    /// an empty list gives true.
    /// </summary>
    public static bool SpawnedMembersAreAllBeyondDistance(Transform spawnerTrans, List<Transform> members, float minDist)
    {
        bool clear = true;
        Vector3 spawnerPos = spawnerTrans.position;
        float minSqr = minDist * minDist;
        for (int i = 0; i < members.Count; i++)
        {
            if (members[i] == null || !members[i].gameObject.activeInHierarchy)
                continue;

            if (Vector3.SqrMagnitude(spawnerPos - members[i].transform.position) < minSqr) {
                clear = false;
            }
        }

        return clear;
    }
    
}
