/*
 * Lets the player pick up the object tagged Armor by standing within one unit of it on both x and
 * z and holding E. The pickup adds 20 to Global.HP and Global.MAXHP and sets Global.Progress and
 * Global.Dialog to 2, which GlobalHeal reads to start its next dialogue. From then on every frame
 * shows NoBlock instead of Block.
 */
using UnityEngine;

public class ArmorDrop : MonoBehaviour {


public AudioSource GAudioSource;

private int a1flag = 0;

public AudioClip a1;

	Transform Armor2;
	public int Aflag = 0;
	
	public GameObject NoBlock;
	public GameObject Block;
	
	public GameObject player;
	public GameObject ImageE;
	public GameObject ArmorPlay;
	public GameObject Armor;
	public GameObject quest1;
	
	void Start () {
		Armor2 = GameObject.FindGameObjectWithTag ("Armor").transform;

	}
	
	// Update is called once per frame
	void Update () {
			
		// The range check is a square of side two around the item, not a circle, and height is
		// ignored.
		if (Mathf.Abs(player.transform.position.x-Armor2.transform.position.x) <= 1)
		{
			// Aflag != 1 hides the prompt and blocks a second pickup once the item is taken.
			if (Mathf.Abs(player.transform.position.z-Armor2.transform.position.z) <= 1 && Aflag != 1 )
			{
			ImageE.SetActive(true);
				if (Input.GetKey("e"))
				{
				Aflag = 1;
				ImageE.SetActive(false);
				Armor.SetActive(false);	
				Global.Aflag = 1;
				Global.HP += 20;
				Global.MAXHP += 20;
				Global.Progress = 2;
				Global.Dialog = 2;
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
		if (Aflag == 1)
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
