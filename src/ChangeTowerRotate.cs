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
        // Rotate adds the turret's angle every frame rather than copying it. A turret at 30
        // degrees turns this by 30 each frame.
        _trans.Rotate(temp);
	}
}
