using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component and does nothing at runtime.
/// </summary>
public class New_Game : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
