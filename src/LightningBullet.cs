/*
 * Fires a lightning beam along the object's forward axis against layer 8. It stretches an
 * ArcReactor_Arc from this transform to the hit point, or to the z of the "ScreenEnd" object when
 * nothing is hit. On every tenth frame with a hit, it damages each entry of
 * GameDataManager.EnemyList whose transform is the hit transform, using the attack value copied at
 * Start. Enabling plays the bullet sound through SoundManager, and disabling stops it only if that
 * clip is still the one playing.
 */
using System;
using UnityEngine;

public class LightningBullet : MonoBehaviour 
{

	public GameObject arcPrefab;
	public Transform end;
	[HideInInspector]public ArcReactor_Arc currentArc;			
	public Transform globalSpaceTransform;
	public int attackPoint = 5;
	Transform endPoint;
	private Vector3 endPosition =Vector3.zero;
	private WaitForSeconds fewtime = new WaitForSeconds(0.2f);
	private int attackp;
	public AudioClip bulletefx;
	private bool isLowpower = false; 
	private Transform _trans;
	/// <summary>
	/// Only bit 8 is set, so the raycast sees colliders on layer 8 alone.
	/// </summary>
	LayerMask mask = 1 << 8;

    void Awake()
    {
        endPoint = GameObject.FindGameObjectWithTag("ScreenEnd").transform;
        GameObject dataObj = GameObject.FindGameObjectWithTag("GameDataManager");
        if (dataObj != null) { gameDataManager = dataObj.GetComponent<GameDataManager>(); }
        _trans = transform;
    }
    void Start()
	{
        // attackp takes a snapshot of attackPoint, so later changes to attackPoint do not change
        // the damage.
        attackp = attackPoint;
        Initialize();
        // The ray direction is fixed once at Start and does not follow later rotation.
        upDir = transform.TransformDirection(Vector3.forward);
    }
    void OnEnable()
    {
        SoundManager.instance.PlayPlayerEfx(bulletefx, true);
    }

    void OnDisable()
    {
        // The player effect sound is stopped only if it is still this clip, so a clip started by
        // something else keeps playing.
        if (SoundManager.instance.getPlayerEfxClip().Equals(bulletefx))
        {
            SoundManager.instance.PlayPlayerEfx(null, false);
        }
    }

	private void Initialize()
	{
		endPosition = endPoint.position;
	}
	private bool isPlaying = false;
	
	Vector3 upDir;
	GameDataManager gameDataManager; 
	private RaycastHit hit;

	void Update()
	{
		if (Physics.Raycast(gameObject.transform.position, upDir, out hit,1000,mask.value))
		{
			// Only z comes from the hit. LateUpdate overwrites x and y with this object's
			// position, so the arc runs straight along z.
			endPosition.z = hit.point.z;
			if(Time.frameCount%10==0){
				checkBullet(hit);
			}
		}else{
			endPosition.z = endPoint.position.z ;
		}
			
			
	}

	void checkBullet(RaycastHit hit)
	{

		if(gameDataManager != null)
		{
			for(int i=0;i < gameDataManager.EnemyList.Count; i++)
			{
				// Every matching entry takes damage, because the loop does not stop at the first
				// match.
				if(gameDataManager.EnemyList[i].Trans.Equals(hit.transform))
				{
					gameDataManager.EnemyList[i].TakeDamage(attackp);
				}
			}
		}
	}


	void LateUpdate ()
	{
		if(currentArc == null)
		{
			if(globalSpaceTransform == null || globalSpaceTransform.GetComponentInChildren<ArcReactor_Arc>() == null)
			{
				GameObject arc = Instantiate(arcPrefab);
				currentArc = arc.GetComponent<ArcReactor_Arc>();

				if(globalSpaceTransform)
					arc.transform.parent = globalSpaceTransform;
			}else{
			
				currentArc = globalSpaceTransform.GetComponentInChildren<ArcReactor_Arc>();
			}
		
		}
		if(currentArc)
		{
			if(currentArc.shapePoints.Length != 2)
			{
				Array.Resize(ref currentArc.shapePoints, 2);
			}
			currentArc.shapePoints[0] = _trans.position;
			// Example: with this object at (2,0,5) and a hit at z=40, the arc ends at (2,0,40).
			endPosition.Set(_trans.position.x, _trans.position.y, endPosition.z);
			currentArc.shapePoints[1] = endPosition;

		}

	}
	
}
