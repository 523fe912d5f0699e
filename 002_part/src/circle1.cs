/*
 * Runs a mini-game in which every button must be pressed, counted in Global.mini1. Each of the
 * nine CirclePress handlers subtracts one and hides its button. MissPress resets the count to 9
 * and shows every button again. Update destroys this object once the count reaches 0. Start sets
 * Global.idle to 1, and the finish sets it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class circle1 : MonoBehaviour {
	public GameObject But1;
	public GameObject But2;
	public GameObject But3;
	public GameObject But4;
	public GameObject But5;
	public GameObject But6;
	public GameObject But7;
	public GameObject But8;
	public GameObject But9;

	public void CirclePress1()
	{	
		// Global.mini1 starts at 9, one per button: five presses leave 4, and the ninth brings it
		// to 0 so Update removes the game.
		Global.mini1 -= 1;
		But1.SetActive(false);
	}

	public void CirclePress2()
	{
		Global.mini1 -= 1;
		But2.SetActive(false);
	}

	public void CirclePress3() 
	{
		Global.mini1 -= 1;
		But3.SetActive(false);
    }

	public void CirclePress4()
	{
		Global.mini1 -= 1;
		But4.SetActive(false);
	}

	public void CirclePress5()
	{
		Global.mini1 -= 1;
		But5.SetActive(false);
	}

	public void CirclePress6()
	{
		Global.mini1 -= 1;
		But6.SetActive(false);
	}

	public void CirclePress7()
	{
		Global.mini1 -= 1;
		But7.SetActive(false);
	}
	
	public void CirclePress8()
	{
		Global.mini1 -= 1;
		But8.SetActive(false);
	}
	
	public void CirclePress9()
	{
		Global.mini1 -= 1;
		But9.SetActive(false);
	}

	public void MissPress()
	{
		// A miss restarts the whole round: the count goes back to 9 and every pressed button
		// reappears.
		Global.mini1 = 9;
		But1.SetActive(true);
		But2.SetActive(true);
		But3.SetActive(true);
		But4.SetActive(true);
		But5.SetActive(true);
		But6.SetActive(true);
		But7.SetActive(true);
		But8.SetActive(true);
		But9.SetActive(true);
	}

	void Update () {

		// Uses <= 0 rather than == 0, and clears Global.idle before destroying the game.
		if (Global.mini1 <= 0)
		{
			Global.idle = 0;
			Destroy(this.gameObject);
		}
		
	}
	void Start () {
		
		Global.idle = 1;
	}
}
