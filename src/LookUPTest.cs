/*
 * Starts this object's shot routine while it is visible on screen and stops it when it leaves
 * view; while visible and with isLookAt set, it turns to face the object tagged Player each frame.
 */
using UnityEngine;

public class LookUPTest : MonoBehaviour {

	public Transform target;
	public UbhShotCtrl ctrl;
	 
    public bool isLookAt;
	bool isVisable;
	// Use this for initialization
	void Start () {
		}
	
	// Update is called once per frame
	void Update () {
		if(isVisable && isLookAt ==true && playerTrans != null)
			transform.LookAt(playerTrans, Vector3.up);
	}
	
	
	Transform playerTrans {
        get {
            // The player lookup runs only until a Player-tagged object is found, then that
            // transform is cached in target.
            if (target == null) {
                GameObject go = GameObject.FindGameObjectWithTag("Player");
                if (go != null) {
                    target = go.transform;
                } else {
                    return null;
                }
            }
            return target;
        }
    }
	
		
  void OnBecameVisible() {
		ctrl.StartShotRoutine();
      
   
       isVisable = true;
    }
    
    void OnBecameInvisible() {
  
		ctrl.StopShotRoutine();
		
     isVisable = false;
    }

}
