/*
 * Loads the scene named global1 when any collider enters this trigger.
 */
using UnityEngine;
 using UnityEngine.UI;

public class NextStage : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Application.LoadLevel("global1");
	}

	
}
