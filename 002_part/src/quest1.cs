/*
 * Records two pickups: hammer1 and shield1 each set their flag to 1 and turn their label green,
 * and nothing here clears them.
 */
using UnityEngine;
using UnityEngine.UI;

public class quest1 : MonoBehaviour {

    public int Hamflag, Shiflag;
    public Text HamText, ShiText;
    public void hammer1()
    {
        Hamflag = 1;
        HamText.color = Color.green;
    }
    public void shield1()
    {
        Shiflag = 1;
        ShiText.color = Color.green;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
