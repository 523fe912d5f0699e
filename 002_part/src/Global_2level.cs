/*
 * Loads the scene named 2level when any collider enters this trigger.
 */
using UnityEngine;

public class Global_2level : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Application.LoadLevel("2level");
	}
}
