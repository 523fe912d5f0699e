using UnityEngine;

/// <summary>
/// Fight trigger: the first collider that enters sets FightStatus, opens habrcam's duel (FFlag 2) and
/// hides This1.
/// </summary>
public class fight1 : MonoBehaviour {

	public GameObject This1;
	
	public GameObject hab;

	void OnTriggerEnter(Collider other)
	{
		Global.FightStatus = 1;
		Global.FFlag = 2;
		This1.SetActive(false);
	}

}
