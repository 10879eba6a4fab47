using UnityEngine;

public class ChangeTowerRotate : MonoBehaviour {
    public Transform Turret;
    Transform _trans;
    Vector3 temp;
	
    void Start()
    {
        _trans = transform;
        temp = new Vector3(0,0,0);
    }

	void Update () {

	    temp.y = Turret.localEulerAngles.y;
        // Copies the turret's angle: a turret at 30 degrees leaves this at 30.
        _trans.localEulerAngles = temp;
	}
}
