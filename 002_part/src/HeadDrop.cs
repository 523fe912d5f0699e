/*
 * Lets the player pick up the object tagged HeadDrop by standing within one unit of it on x and z,
 * which shows ImageE, and holding E. The pickup adds 20 to Global.HP and Global.MAXHP, sets
 * Global.Progress to 3 and Global.Dialog to 4 for GlobalHeal's next scene, and plays the clip.
 * From then on Block stays hidden and NoBlock shown.
 */
using UnityEngine;

public class HeadDrop : MonoBehaviour {


public AudioSource GAudioSource;

private int a1flag = 0;

public AudioClip a1;
 
	Transform Head2;
	public int Hflag = 0;
	
	public GameObject NoBlock;
	public GameObject Block;
	
	public GameObject player;
	public GameObject ImageE;
	public GameObject HeadPlay;
	public GameObject Head;
	public GameObject quest1;
	
	void Start () {
		Head2 = GameObject.FindGameObjectWithTag ("HeadDrop").transform;

	}
	
	// Update is called once per frame
	void Update () {
			
		if (Mathf.Abs(player.transform.position.x-Head2.transform.position.x) <= 1)
		{
			// Hflag != 1 hides the prompt and blocks a second pickup after the first.
			if (Mathf.Abs(player.transform.position.z-Head2.transform.position.z) <= 1 && Hflag != 1 )
			{
			ImageE.SetActive(true);
				if (Input.GetKey("e"))
				{
				Hflag = 1;
				ImageE.SetActive(false);
				Head.SetActive(false);				
				
				Global.Headflag = 1;
				Global.HP += 20;
				Global.MAXHP += 20;
				Global.Progress = 3;
				Global.Dialog = 4;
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

		// After pickup the path stays open; Progress and Dialog were set once, at the pickup.
		if (Hflag == 1)
		{
		// Global.Headflag is written again every frame after pickup, so it stays 1 while this
		// component runs.
		Global.Headflag = 1;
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
