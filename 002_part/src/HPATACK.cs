using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the player's current HP, max HP and strength to UI text every frame.
/// </summary>
public class HPATACK : MonoBehaviour {
	public GameObject HPText;
	public GameObject ATackText;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// HP is a float, so it shows as an integer only while the values stay whole numbers.
		HPText.GetComponent<Text>().text = Global.HP + "/" + Global.MAXHP;
		ATackText.GetComponent<Text>().text = "" + Global.STR;
	}
}
