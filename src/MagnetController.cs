using UnityEngine;

using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// Any object with a matching tag that enters the trigger goes straight back to the pool.
/// </summary>
public class MagnetController : MonoBehaviour {


	private SpawnPool _poolManager = null;
	
	public List<string> matchingTags = new List<string>() { "Untagged" }; // tag as target of this GO (multiple settings available)
	// Use this for initialization
	void Start () {
		_poolManager = PoolManager.Pools["myPool"];
	}

	void OnTriggerEnter(Collider other) {
		
		TriggerEnter(other);
	}

   public virtual void TriggerEnter(Collider other) {
		
		// check whether it is valid
		if(!IsValidHit(other)) return;
		
		     // The object must belong to myPool, because it is despawned through that pool.
		     _poolManager.Despawn(other.transform);
	  }

	
	private bool IsValidHit(Collider other) {
		
		// check target settings
		for(int i=0; i < matchingTags.Count; i++) {
			if(other.CompareTag(matchingTags[i])) return true;
		}
				
		return false;
	}
}
