using UnityEngine;

/// <summary>
/// Billboard: turns this object to face the cam transform every frame.
/// </summary>
public class HP : MonoBehaviour {

	public Transform cam;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	Vector3 Vcam = cam.position - transform.position;
	// If the cam sits exactly at this position the vector is zero, and LookRotation gets no
	// direction.
	Quaternion angCam = Quaternion.LookRotation(Vcam);
	transform.rotation = angCam;
	}
}
