/*
 * Lets the player pick up the object tagged Cloack by standing within one unit of it on x and z
 * and holding E. The pickup adds 10 to Global.HP, Global.MAXHP and Global.STR, sets
 * Global.Progress to 4 and Global.Dialog to 6 for GlobalHeal's last scripted scene, and plays the
 * clip. Afterwards Update keeps Block hidden and NoBlock shown.
 */
using UnityEngine;

public class CloackDrop : MonoBehaviour {


public AudioSource GAudioSource;

private int a1flag = 0;

public AudioClip a1;

	Transform Cloack2;
	public int Cflag= 0;
	
	public GameObject NoBlock;
	public GameObject Block;
	
	public GameObject player;
	public GameObject ImageE;
	public GameObject CloackPlay;
	public GameObject Cloack;
	
	void Start () {
		Cloack2 = GameObject.FindGameObjectWithTag ("Cloack").transform;

	}
	
	// Update is called once per frame
	void Update () {
			
		// The range test is per axis, so the pickup zone is a two-by-two square on the ground and
		// y plays no part.
		if (Mathf.Abs(player.transform.position.x-Cloack2.transform.position.x) <= 1)
		{
			// While Cflag is 1 the prompt stays hidden and the key does nothing.
			if (Mathf.Abs(player.transform.position.z-Cloack2.transform.position.z) <= 1 && Cflag != 1 )
			{
			ImageE.SetActive(true);
				if (Input.GetKey("e"))
				{
				Cflag = 1;
				ImageE.SetActive(false);
				Cloack.SetActive(false);
				Global.Cloackflag = 1;
				Global.HP += 10;
				Global.MAXHP += 10;
				Global.STR += 10;
				Global.Progress = 4;
				Global.Dialog = 6;
				if (a1flag == 0)
                    {
                       GAudioSource.PlayOneShot(a1);
                    }
                    a1flag = 1;
				}
			}		

			else
			{
				ImageE.SetActive(false);
			}
		}
		
		else
		{
		ImageE.SetActive(false);
		}

		// After pickup the path stays open; Progress was set once, at the pickup.
		if (Cflag == 1)
		{
		Block.SetActive(false);
		NoBlock.SetActive(true);
		}
		
		else 
		{
		NoBlock.SetActive(false);
		Block.SetActive(true);
		}
	}
}
