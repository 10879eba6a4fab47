/*
 * Casts a ray along the object's local right axis each frame against layer 9 and, every tenth
 * frame, damages the player's PlayerKillable by attackPoint when the hit object has the Player
 * tag. In LateUpdate it finds or creates an ArcReactor_Arc and stretches it between this transform
 * and endPoint. Once `end` is inactive it deactivates itself. Start subscribes openLaser to
 * MapScroller.openLasers and only OnDestroy unsubscribes it, so the event can switch the tower
 * back on after it has turned itself off.
 */
using System;
using UnityEngine;

public class LaserTower : MonoBehaviour 
{

	public GameObject arcPrefab;
	public Transform end;
	[HideInInspector]public ArcReactor_Arc currentArc;			
	public Transform globalSpaceTransform;
	public int attackPoint = 5;
	public Transform endPoint;
	private Vector3 endPosition =Vector3.zero;
	private WaitForSeconds fewtime = new WaitForSeconds(0.2f);
	private int attackp;
	private bool isLowpower = false; //低电量，激光无法启动
	private Transform _trans;
    /// <summary>
    /// Only bit 9 is set, so the raycast sees colliders on layer 9 alone.
    /// </summary>
    LayerMask mask = 1 << 9;

    void Awake()
    {
        _trans = transform;
        // The beam direction is fixed here in Awake, so rotating the tower later does not turn the
        // ray.
        beamDir = transform.TransformDirection(Vector3.right);

        GameObject dataObj = GameObject.FindGameObjectWithTag("GameDataManager");
        if (dataObj != null) { gameDataManager = dataObj.GetComponent<GameDataManager>(); }
    }

    void Start()
	{
        MapScroller.openLasers += openLaser;
    }

    void OnDestroy()
    {
        MapScroller.openLasers -= openLaser;
    }


    private bool isPlaying = false;
    
    Vector3 beamDir;
    GameDataManager gameDataManager;
    PlayerKillable pk;

    private RaycastHit hit;
    void Update()
    {
        if (Physics.Raycast(gameObject.transform.position, beamDir, out hit, 1000, mask.value))
        {
            Debug.DrawLine(gameObject.transform.position, hit.point, Color.red);
            // Damage is applied at most once every 10 frames, e.g. 6 times a second at 60 fps.
            if(Time.frameCount%10==0)
            {
                if (hit.transform.CompareTag("Player")){
                    checkBullet(hit);
                }
            }
        }
    }

    void checkBullet(RaycastHit hit)
    {
        
        if(gameDataManager != null)
        {
            playerkillable.TakeDamage(attackPoint);
        }
    }

    /// <summary>
    /// Looks up the player's PlayerKillable on first use and caches it in pk. It needs
    /// gameDataManager, which checkBullet checks before calling it.
    /// </summary>
    PlayerKillable playerkillable
    {
        get
        {
            if(pk == null)
            {
                pk = gameDataManager.getPlayerInstance().GetComponent<PlayerKillable>();
            }
            return pk;
        }
    }


    void LateUpdate ()
	{
		if(currentArc == null)
		{
			// Reuses an arc already under globalSpaceTransform if there is one. Otherwise it
			// instantiates the prefab, parenting it there when that transform is set.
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
			// The arc is forced to exactly two shape points, a start and an end.
			if(currentArc.shapePoints.Length != 2)
			{
				Array.Resize(ref currentArc.shapePoints, 2);
			}
			currentArc.shapePoints[0] = _trans.position;
			currentArc.shapePoints[1] = endPoint.position;
            // When `end` goes inactive the tower disables itself, which stops Update and
            // LateUpdate until openLaser reactivates it.
            if (!end.gameObject.activeSelf) { this.gameObject.SetActive(false); }
        }

    }

    public void openLaser()
    {
        gameObject.SetActive(true);
    }

	
}
