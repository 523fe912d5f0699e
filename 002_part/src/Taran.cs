using UnityEngine;

/// <summary>
/// Empty component and does nothing at runtime.
/// </summary>
public class Taran : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
