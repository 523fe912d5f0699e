/*
 * Writes Global.Progress, Step, FightStatus, Echoise and Fchoise into GlobText's Text every frame
 * as a one-line readout.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalUI : MonoBehaviour {

	public GameObject GlobText;

	void Start () {
	}

	// Update is called once per frame
	void Update () {

	
		GlobText.GetComponent<Text>().text = "Global.Progress: " + Global.Progress + " Global.Step: " + Global.Step + " Global.fightStatus: " + Global.FightStatus + "Global.Echoise: " + Global.Echoise + " Global.Fchoise: " + Global.Fchoise ;
	}
}
