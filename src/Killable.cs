using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;


/// <summary>
/// Extendable GO which implements logic needed for an enemy - but could just be any moving-thing.
/// </summary>
public class Killable : MonoBehaviour {

	/// <summary>
	/// Per-type data: HP, score, supply settings and, for bosses, per-phase HP and shot
	/// controllers. OnSpawned calls Init on every pool reuse.
	/// </summary>
	public EnemyDefinition Ed;
	[HideInInspector]
	public float Score;
	public int attackPoint; // attack point of this GO

	public GameObject ExplosionPrefab; // destruction effect of this GO (we can have a prefab or no particle effect)
	public RetriggerLimitMode retriggerLimitMode = RetriggerLimitMode.FrameBased; // mode to cool down when a bullet hit this GO
	public int limitPerXFrame; // value to cool down when a bullet hit this GO per frame (if retriggerLimitMode is setting FrameBased)
	public float limitPerSeconds; // value to cool down when a bullet hit this GO in seconds (if retriggerLimitMode is setting TimeBased)
	
	public List<string> matchingTags = new List<string>() { "Untagged" }; // tag as target of this GO (multiple settings available)

	/// <summary>
	/// Starts far in the past so the very first hit is never blocked by the retrigger cooldown.
	/// </summary>
	private int _triggeredLastFrame = -200; // frame count flag for detecting collision is valid or not
	private float _triggeredLastTime = -100f; // time count flag for detecting collision is valid or not
	private int currentHP; // currentHP when starting
	public Transform[] GemSupplyPrefab;
	public Transform[] BulletSupplyPrefab;
	public Transform BoomSupplyPrefab;
	public Transform[] LifeSupplyPrefab;
	public Animation EnemyAnimation;
	//----- Pool objects
	private SpawnPool _poolManager = null;
	private Transform _trans;
	private GameDataManager gameDataManager;
	private GameUIController gum;

	/// <summary>
	/// pre-set transform
	/// </summary>
	public Transform Trans
	{
		get
		{
			if(_trans == null) _trans = transform;
			return _trans;
		}
	}

	/// <summary>
	/// Awake this object.
	/// </summary>
	void Awake(){


		waveController = GameObject.FindGameObjectWithTag("WaveController").GetComponent<WaveController>();
		gameDataManager = GameObject.FindGameObjectWithTag("GameDataManager").GetComponent<GameDataManager>();
		gum = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<GameUIController>();
	}
	// Use this for initialization
	void OnEnable () {
		// TWOER enemies are enabled and disabled rather than pooled, so they register themselves
		// here instead of in OnSpawned.
		if(Ed.enemyType ==EnemyType.TWOER)
		{
		    Ed.Init();
		    currentHP = Ed.getEnemyHp();
		    gameDataManager.EnemyList.Add(this);
		}
	}

	void OnDisable()
	{
		if(Ed.enemyType ==EnemyType.TWOER)
			gameDataManager.EnemyList.Remove(this);
	}
	/// <summary>
	/// Runs each time the pool hands this instance out. HP and the boss bullet-drop and phase counters
	/// must be reset here because pooled instances keep old values.
	/// </summary>
	void OnSpawned()
   {
		Ed.Init();
		if(Ed.enemyType ==EnemyType.BOSSENEMY)
		{
		    currentHP = Ed.getTotalBossHP();
		    // fillLife keeps the full boss HP as the denominator for the health bar and the drop
		    // thresholds.
		    fillLife = Ed.getTotalBossHP();
		    bossCurrentHPStatus = 0;
		}
		else
		    currentHP = Ed.getEnemyHp();
		
		
		SupplyTotal = Ed.BossSupplyBullet;
			
		   gameDataManager.EnemyList.Add(this);
	}

	void OnDespawned()
	{

		// Rewind the transform and then kill tweens, so a reused instance does not resume an old
		// movement path or a boss shake.
		transform.DORewind(true);
		transform.DOKill(false);
	
		gameDataManager.EnemyList.Remove(this);
		// Instances without a spawner have no wave to report to.
		if(Ed.SourceSpawner==null)
			return;
		
		Ed.SourceSpawner.RemoveSpawnedMember(Trans);
		Ed.SourceSpawner = null;
	}
	// Use this for initialization
	void Start () {
		
		_poolManager = PoolManager.Pools["myPool"];

		playertype = Singleton<GameDataSingleton>.Instance.getSelectPlayerType();
 
 		Score = Ed.getScore();
	}
	
	// expose the spawning of explosion prefab for overriden killable objects
	public virtual Transform SpawnExplosionPrefab() {
		return _poolManager.Spawn(ExplosionPrefab, Trans.position, ExplosionPrefab.transform.rotation);
	}
	
	public virtual void SpawnBulletPrefab()
	{
		if(playertype ==PlayerType.PlayerPlane1 )
			_poolManager.Spawn(BulletSupplyPrefab[0], Trans.position, Quaternion.identity);
		else if(playertype ==PlayerType.PlayerPlane2 )
			_poolManager.Spawn(BulletSupplyPrefab[1], Trans.position, Quaternion.identity);
		else if(playertype ==PlayerType.PlayerPlane3 )
			_poolManager.Spawn(BulletSupplyPrefab[2], Trans.position, Quaternion.identity);
	
	}
	
	public virtual void SpawnGemPrefab()
	{
		// The integer Random.Range excludes the upper bound, so this gives 0, 1 or 2 and the else
		// branch is never reached.
		int gemIndex = UnityEngine.Random.Range(0,3);
		if(gemIndex ==0 )
			_poolManager.Spawn(GemSupplyPrefab[0], Trans.position, Quaternion.identity);
		else if(gemIndex ==1 )
			_poolManager.Spawn(GemSupplyPrefab[1], Trans.position, Quaternion.identity);
		else if(gemIndex ==2 )
			_poolManager.Spawn(GemSupplyPrefab[2], Trans.position, Quaternion.identity);
	    else
		return;
	
	}
	
	public virtual void SpawnLifePrefab()
	{
		if(playertype ==PlayerType.PlayerPlane1 )
			_poolManager.Spawn(LifeSupplyPrefab[0], Trans.position, Quaternion.identity);
		else if(playertype ==PlayerType.PlayerPlane2 )
			_poolManager.Spawn(LifeSupplyPrefab[1], Trans.position, Quaternion.identity);
		else if(playertype ==PlayerType.PlayerPlane3 )
			_poolManager.Spawn(LifeSupplyPrefab[2], Trans.position, Quaternion.identity);
	
	}
	
	

	public virtual void SpawnSupplyPrefab()
	{
		switch(Ed.enemyType)
		{
		   case EnemyType.SMALLENEMY:
			
			      // A remainder of 2 or 3 means small enemies drop a gem about half the time.
			      int remainder  = Random.Range(0,10000) %4;
			
			         if(remainder==3 || remainder == 2)
				       SpawnGemPrefab();
			
		     break;
		     case EnemyType.MIDDLEENEMY:
			
			          if(Ed.isSupply)
			          {
				           // 0 is ammo, 1 is a life, 2 is a gem and 3 is a bomb. Any other value
				           // drops nothing.
				           switch(Ed.MiddleEnemySupply)
				           {
				             case 0:
					              SpawnBulletPrefab();
					              break;
				             case 1:
					              SpawnLifePrefab();
					              break;
				             case 2:
					              SpawnGemPrefab();
					              break;
				             case 3:
					               _poolManager.Spawn(BoomSupplyPrefab, Trans.position, Quaternion.identity);
					              break;
				             default:
					              break;
					        }
				   }
			            break;
		    case EnemyType.BOSSENEMY:
			      // Bosses drop BossSupplyGem gems on death. Their ammo drops happen while they
			      // take damage, in TakeDamage.
			      for(int i=0;i<Ed.BossSupplyGem;i++)
				      SpawnGemPrefab();
			
			
			  break;
		
		
		}
	}


// this object trigger other GO events
	void OnTriggerEnter(Collider other) {
		TriggerEnter(other);
	}

   public virtual void TriggerEnter(Collider other) {
		
		// check whether it is valid
		if(!IsValidHit(other)) return;
		
		// Get infos
		Killable k = GetOtherKillable(other.gameObject);
		// pre-check if the other GO is a bullet (has an ExplosionPrefab attached)
		if( k == null){
				BulletDefinition bd = GetBulletInfo(other.gameObject);
		     if(bd != null)
		         bd.PlayExploderPrefab(other.gameObject.transform);
		     CheckForAttackPointsByBullet(bd);
		}else{
		// NORMAL HIT
				// Check Attacker/Defender for attackpoints
		     CheckForAttackPoints(k, other.gameObject);
		}
		
	}
	
	public virtual void TakeDamage(int damagePoints) {
		TakeDamage(damagePoints,null);
	}
	
	private int SupplyTotal;
	private int fillLife;
	private WaveController waveController;
	/// <summary>
	/// Take damage with attack point
	/// </summary>
	/// <param name="damagePoints">point of hitting</param>
	public virtual void TakeDamage(int damagePoints,Killable enemy) {
		
		int newHP = currentHP - damagePoints;
	   bool isDie = newHP <= 0;
		
		// Zero damage is ignored unless HP is already at or below zero. That lets a 0-point hit
		// still finish off a dead enemy.
		if(damagePoints == 0 && !isDie)
			return;
		
		
		// HP is lowered before the Ed null check, so damage still counts even when no definition
		// is set.
		currentHP = newHP;
		
		if(Ed == null)
		   return;

		if(Ed.enemyType == EnemyType.BOSSENEMY)
		   {
			 if(!waveController.BossHPProgressBar.gameObject.activeSelf)
			   waveController.BossHPProgressBar.gameObject.SetActive(true);
			   // The float cast avoids integer division. For example, 250 of 1000 HP sets the bar
			   // to 0.25.
			   waveController.BossHPProgressBar.value = (float)newHP / fillLife;
			   // Spreads the ammo drops evenly over boss HP. With fillLife 1000 and
			   // BossSupplyBullet 3, the drops happen below 750, 500 and 250. Only one drop per
			   // hit.
			   if(currentHP < SupplyTotal*fillLife/(Ed.BossSupplyBullet+1) && SupplyTotal > 0)
			   {
				   
				   SupplyTotal--;
				   SpawnBulletPrefab();
			   }
			   changeBossStatus(damagePoints);
		   }
		// switch on selected cool down mode
		switch(retriggerLimitMode) {
		    case RetriggerLimitMode.FrameBased:
		        _triggeredLastFrame = Time.frameCount;
		        break;
		    
		    case RetriggerLimitMode.TimeBased:
		        _triggeredLastTime =  Time.time;
		        break;
		        
		    default:
		        break;
		}

		// check whether it is dead
		if(currentHP <= 0) {
			if(ExplosionPrefab != null)
				SpawnExplosionPrefab();
			SpawnSupplyPrefab();
			Despawn(Trans);
		}

	}

	/// <summary>
	/// Bosses take a fixed 20 damage from a bomb. Other enemies die at once, award score and drop
	/// their supplies.
	/// </summary>
	public void BombDamage()
	{
	   if(Ed.enemyType == EnemyType.BOSSENEMY)
	   {
	    TakeDamage(20);
	    return;
	   }

	   if(ExplosionPrefab != null)
		  SpawnExplosionPrefab();
	    SpawnSupplyPrefab();
	    Despawn(Trans);
	
	}

/// <summary>
/// Each phase has its own HP pool, taken from getBossHP and loaded when the counter is at or below
/// zero. Overkill damage is not carried into the next phase.
/// </summary>
private void changeBossStatus(int damagePoints)
{
							switch(Ed.bossStatus)
							{
						case BossStatus.Status1:
						{
							if(bossCurrentHPStatus <= 0)
								bossCurrentHPStatus = Ed.getBossHP()[0];
							
							bossCurrentHPStatus -= damagePoints;
							if(bossCurrentHPStatus <= 0)
							{
								 Ed._BossShot[0].gameObject.SetActive(false);
								 Ed.bossStatus = BossStatus.Status2;
								 // Movement pauses while the boss shakes for 1.4 s. After that the
								 // next phase's shot starts and movement resumes.
								 Trans.DOPause();
							
								Trans.DOShakePosition(1.4f,0.1f,14,0).OnComplete(()=>{
								resumeMove(Ed._BossShot[1]);
							});
							    if(Ed.enemyTag == EnemyTag.B7)
									  EnemyAnimation.Play("Take 001");
								 else
								     EnemyAnimation.Play("action1");
							}
							break;
					    }
						case BossStatus.Status2:
						{
							if(bossCurrentHPStatus <= 0)
								bossCurrentHPStatus = Ed.getBossHP()[1];
							
							bossCurrentHPStatus -= damagePoints;
							if(bossCurrentHPStatus <= 0)
							{
								 Ed._BossShot[1].gameObject.SetActive(false);
								 Ed.bossStatus = BossStatus.Status3;
								 Trans.DOPause();
							
							Trans.DOShakePosition(1.4f,0.1f,14,0).OnComplete(()=>{
								resumeMove(Ed._BossShot[2]);
							});
							  if(Ed.enemyTag == EnemyTag.B7)
									  EnemyAnimation.Play("Take 001");
								 else
								     EnemyAnimation.Play("action2");
							}
							break;
					    }
						case BossStatus.Status3:
						{
							if(bossCurrentHPStatus <= 0)
								bossCurrentHPStatus = Ed.getBossHP()[2];
							
							bossCurrentHPStatus -= damagePoints;
							if(bossCurrentHPStatus <= 0)
							{
								 Ed._BossShot[2].gameObject.SetActive(false);
								 Ed.bossStatus = BossStatus.Status4;
								 Trans.DOPause();
							
							Trans.DOShakePosition(1.4f,0.1f,14,0).OnComplete(()=>{
								resumeMove(Ed._BossShot[3]);
							});
							 if(Ed.enemyTag == EnemyTag.B7)
									  EnemyAnimation.Play("Take 001");
								 else
								     EnemyAnimation.Play("action2");
							}
							break;
					    }
						case BossStatus.Status4:
							    // This runs on every hit in the last phase and restarts shot 3
							    // each time.
							    Ed._BossShot[2].gameObject.SetActive(false);
							    Ed._BossShot[3].gameObject.SetActive(true);
								Ed._BossShot[3].StartShotRoutine();
							if(bossCurrentHPStatus <= 0)
								bossCurrentHPStatus = Ed.getBossHP()[3];
							
							bossCurrentHPStatus -= damagePoints;
							if(bossCurrentHPStatus <= 0)
							{
							}
							break;
					    default:
					    break;
				     }
							
}


/// <summary>
/// Shared by all phase changes. It activates and starts the new shot before resuming the paused
/// tween.
/// </summary>
private void resumeMove(UbhShotCtrl shot)
{
	   shot.gameObject.SetActive(true);
		shot.StartShotRoutine();
		Trans.DOPlay();
}

private int bossCurrentHPStatus = 0;
	/// <summary>
	/// Gets returned to the pool. Despawn.
	/// </summary>
		public virtual void Despawn(Transform trans) {
		
			// Score is awarded on every removal path, including bomb kills.
			Singleton<GameDataSingleton>.Instance.AddScore((int)(Score));
			gum.changeScoreLabel(Singleton<GameDataSingleton>.Instance.getTotalScore());
		    
		if(Ed.enemyType ==EnemyType.TWOER)
		     trans.gameObject.SetActive(false);
		else
		    _poolManager.Despawn(trans);
	}
	
	/// <summary>
	/// Determines if is valid hit the specified other checks it's an enemy, bullet or defender
	/// </summary>
	/// <returns><c>true</c> if is valid hit the specified other; otherwise, <c>false</c>.</returns>
	/// <param name="other">Other.</param>
	private bool IsValidHit(Collider other) {
		
		// check target settings
		bool isTarget = false;
		for(int i=0; i < matchingTags.Count; i++) {
			// Only a matching tag goes on to the cooldown check below.
			if(other.CompareTag(matchingTags[i])) isTarget = true;
		}
		if(!isTarget) return false;
				
		// check retrigger cooldown settings (player can be hit multiple times over time, but not instantly)
		// use frame-based to instantly or do a little cooldown or use time-based to do a cooldown at all
		switch(retriggerLimitMode) {
		    case RetriggerLimitMode.FrameBased:
		        if((Time.frameCount - _triggeredLastFrame) < limitPerXFrame) return false;
		        break;
		    
		    case RetriggerLimitMode.TimeBased:
		        if((Time.time - _triggeredLastTime) < limitPerSeconds) return false;
		        break;
		        
		    default:
		        // An unknown cooldown mode rejects every hit.
		        return false;
		}
		
		// whatever left, it was a hit and we are allowed to proceed the check
		return true;
	}
	
	/// <summary>
	/// return a killable class
	/// </summary>
	/// <returns>Killable script component</returns>
	private static Killable GetOtherKillable(GameObject other) {
		return other.GetComponent<Killable>();
	}
	
	private static BulletDefinition GetBulletInfo(GameObject other){
		return other.GetComponent<BulletDefinition>();
	}
	
	/// <summary>
	/// Checks for attack points of this and for enemy's.
	/// </summary>
	/// <param name="enemy">Enemy.</param>
	/// <param name="goHit">Other GO.</param>
	private void CheckForAttackPoints(Killable enemy, GameObject goHit) {
		
		// init attack points ...
		int ePoint = 0; // total attack points
			
		// ... for enemy
		if(enemy != null) ePoint = enemy.attackPoint;
		
		//... when enemy actually hit - enemy (self like onwards) took attackpoints of enemy which hit him
		// normal completing pipe line of a collision
		TakeDamage(ePoint,enemy);
		
	}
	
	private void CheckForAttackPointsByBullet(BulletDefinition bullet){
		int ePoint = 0;
		// Non-killable colliders without a BulletDefinition do no damage.
		if(bullet == null)return;
			ePoint = bullet.AttackPoints;
		
		TakeDamage(ePoint);
	}

	private PlayerType playertype;
	
}
