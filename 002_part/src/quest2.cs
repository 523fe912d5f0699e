/*
 * Each frame shows Global.Progress minus one over 4, e.g. Progress 3 shows 2/4, and turns the
 * label green at 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class quest2 : MonoBehaviour {

    public Text QText;

	
	// Update is called once per frame
	void Update () {
        int prog = Global.Progress-1;
        QText.text = "Вернуть украденное: " + prog + "/4";
        if (Global.Progress == 5)
        {
            QText.color = Color.green;
        }
    }

}
