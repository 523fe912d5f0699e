/*
 * Runs a mini-game in which every button must be pressed, counted in Global.mini3. Each of the
 * eight CirclePress handlers subtracts one and hides its button. MissPress resets the count to 8
 * and shows all buttons again. Update destroys this object once the count reaches 0. Global.idle
 * is 1 from Start until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tri1 : MonoBehaviour {

	public GameObject But1;
	public GameObject But2;
	public GameObject But3;
	public GameObject But4;
	public GameObject But5;
	public GameObject But6;
	public GameObject But7;
	public GameObject But8;
	
	

	public void CirclePress1()
	{	
		// Hiding the pressed button stops it from counting twice, so eight presses with no miss
		// bring 8 down to 0.
		Global.mini3 -= 1;
		But1.SetActive(false);
	}

	public void CirclePress2()
	{
		Global.mini3 -= 1;
		But2.SetActive(false);
	}

	public void CirclePress3() 
	{
		Global.mini3 -= 1;
		But3.SetActive(false);
    }

	public void CirclePress4()
	{
		Global.mini3 -= 1;
		But4.SetActive(false);
	}

	public void CirclePress5()
	{
		Global.mini3 -= 1;
		But5.SetActive(false);
	}

	public void CirclePress6()
	{
		Global.mini3 -= 1;
		But6.SetActive(false);
	}

	public void CirclePress7()
	{
		Global.mini3 -= 1;
		But7.SetActive(false);
	}
	
	public void CirclePress8()
	{
		Global.mini3 -= 1;
		But8.SetActive(false);
	}

	public void MissPress()
	{
		// A miss restarts the round at 8 with every button visible.
		Global.mini3 = 8;
		But1.SetActive(true);
		But2.SetActive(true);
		But3.SetActive(true);
		But4.SetActive(true);
		But5.SetActive(true);
		But6.SetActive(true);
		But7.SetActive(true);
		But8.SetActive(true);
	}

	void Update () {

		// Clears Global.idle before destroying the game.
		if (Global.mini3 <= 0)
		{
			Global.idle = 0;
			Destroy(this.gameObject);
		}
		
	}
	void Start () {
		
		Global.idle = 1;
	}
}
