/*
 * Lets the hero pick up the hammer and the shield by standing within 1 unit of each drop point on
 * x and z and holding E. A pickup hides the world item, calls the quest1 component on the gui
 * object, sets the matching Global flag and grants a bonus. Once both flags are 1, Block is
 * swapped for NoBlock and Global.Progress becomes 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class hammerdrop : MonoBehaviour {
	public AudioSource GAudioSource;
	int a1flag;
	public AudioClip a1;
	int a2flag;
	public GameObject NoBlock;
	public GameObject Block;
	public GameObject older;
	public GameObject intro;
	public GameObject introcam;
	public GameObject maincam;
	public GameObject player;
	public GameObject ImageE;
	public GameObject HammerPlay;
	public GameObject Taran;
	public GameObject hammer1;
	public GameObject quest1;
	public int Hflag;
	private Transform hamcord2;
	public GameObject ShieldPlay;
	public GameObject shield1;
	public int Sflag;
	private Transform shicord2;
	
	// Use this for initialization
	void Start () {
		// Drop points are found once by tag, so both tagged objects have to exist when the scene
		// starts.
		hamcord2 = GameObject.FindGameObjectWithTag("Hamdrop").transform;
		shicord2 = GameObject.FindGameObjectWithTag("shidrop").transform;
	}
	
	// Update is called once per frame
	void Update () {


		// The hammer is checked first, so when both drop points are in range the shield prompt
		// waits until the hammer is taken.
		if (Mathf.Abs(player.transform.position.x - hamcord2.transform.position.x) <= 1
			&& Mathf.Abs(player.transform.position.z - hamcord2.transform.position.z) <= 1 && Global.Hflag == 0 )
		{
				ImageE.SetActive(true);
				if (Input.GetKey("e")&& Global.Hflag == 0)
				{
					Hflag=1;
					GameObject.Find("gui").GetComponent<quest1>().hammer1();
					ImageE.SetActive(false);
					hammer1.SetActive(false);
					Global.Hflag = 1;
					// The hammer sets STR to 20, the damage the duel's Rwin subtracts from the
					// goblin.
					Global.STR = 20;
					
					if (a1flag == 0)
					{
						GAudioSource.PlayOneShot(a1);
					}
					a1flag = 1;
				}
		}
		else if (Mathf.Abs(player.transform.position.x - shicord2.transform.position.x) <= 1
			&& Mathf.Abs(player.transform.position.z - shicord2.transform.position.z) <= 1 && Global.Sflag == 0 )
		{
				ImageE.SetActive(true);
				if (Input.GetKey("e")&& Global.Sflag == 0)
				{
					Sflag=1;
					GameObject.Find("gui").GetComponent<quest1>().shield1();
					ImageE.SetActive(false);
					shield1.SetActive(false);
					Global.Sflag = 1;
					// The shield raises both current and maximum HP by 20.
					Global.HP +=20;
					Global.MAXHP +=20;
					if (a2flag == 0)
					{
						GAudioSource.PlayOneShot(a1);
					}
					a2flag = 1;
				}
		}
		else
		{
		ImageE.SetActive(false);
		}

		if (Global.Hflag == 1 && Global.Sflag == 1)
		{
			Block.SetActive(false);
			NoBlock.SetActive(true);
		Global.Progress = 1;
		}
		else
		{
			NoBlock.SetActive(false);
			Block.SetActive(true);
		}
	}
}
