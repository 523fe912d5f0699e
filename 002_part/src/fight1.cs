using UnityEngine;

/// <summary>
/// Fight trigger: the first collider that enters sets FightStatus and hides This1.
/// </summary>
public class fight1 : MonoBehaviour {

	public GameObject This1;
	
	public GameObject hab;

	void OnTriggerEnter(Collider other)
	{
		Global.FightStatus = 1;
		This1.SetActive(false);
	}

}
