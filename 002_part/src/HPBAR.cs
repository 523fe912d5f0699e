/*
 * Scales two bar images along x by a health fraction every frame. Pup uses Global.HP /
 * Global.MAXHP. Eup uses the G1 to G4 pair for Global.Progress 1 to 4 and keeps its last scale for
 * any other Progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPBAR : MonoBehaviour {

	public Image Pup;
	public Image Eup;
	
	void Update () {
		// At HP 60 and MAXHP 120, PBAR is 0.5 and the bar shows half its width.
		float PBAR = Global.HP/Global.MAXHP;
		Pup.transform.localScale =new Vector3(PBAR,1,1);
		
		if (Global.Progress == 1)
		{
			float EBAR = Global.G1HP/Global.G1MAXHP;
			Eup.transform.localScale =new Vector3(EBAR,1,1);
		}
		
		if (Global.Progress == 2)
		{
			float EBAR = Global.G2HP/Global.G2MAXHP;
			Eup.transform.localScale =new Vector3(EBAR,1,1);
		}
		
		if (Global.Progress == 3)
		{
			float EBAR = Global.G3HP/Global.G3MAXHP;
			Eup.transform.localScale =new Vector3(EBAR,1,1);
		}
		
		if (Global.Progress == 4)
		{
			float EBAR = Global.G4HP/Global.G4MAXHP;
			Eup.transform.localScale =new Vector3(EBAR,1,1);
		}

	}
}
