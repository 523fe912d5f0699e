/*
 * Plays the ending once any collider enters the trigger and Global.End becomes 1. Update then
 * walks Global.End from 1 to 6, fading Title1, Title2, Title3 and Title4 in one after another. In
 * each stage, every frame starts a coroutine that writes the current alpha and then raises that
 * stage's counter. A stage ends once its counter reaches 255. The ending clip starts when the
 * first title is done, and the exit button appears after the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class End : MonoBehaviour {

public AudioSource GAudioSource;
public AudioClip a1;

	public GameObject Title1;
	public GameObject Title2;
	public GameObject Title3;
	public GameObject Title4;

	
	public GameObject ExitB;

	public Text Title1g;
	public Text Title2g;
	public Text Title3g;
	public Text Title4g;

	/// <summary>
	/// Fade counters on a 0–255 scale; dividing by 255 gives the 0–1 alpha that Color uses, so a
	/// counter of 128 gives about 0.5.
	/// </summary>
	private float change = 0;
	private float change2 = 0;
	private float change3 = 0;
	private float change4 = 0;



	/// <summary>
	/// One fade-in step applies change/255 as alpha now and adds 2 only after the wait, so the new
	/// value shows on a later run. Starting from 0, 128 runs reach 256 and end the stage.
	/// </summary>
	IEnumerator T1()
	{
		Color colorT = Title1g.color;
		colorT.a = change / 255;
        Title1g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change += 2;
	}

	IEnumerator T2()
	{
		Color colorT = Title2g.color;
		colorT.a = change2 / 255;
        Title2g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change2 += 2;
	}

	IEnumerator T3()
	{
		Color colorT = Title3g.color;
		colorT.a = change3 / 255;
        Title3g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change3 += 2;
	}

	IEnumerator T4()
	{
		Color colorT = Title4g.color;
		colorT.a = change4 / 255;
        Title4g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change4 += 2;
	}

	IEnumerator T12()
	{
		Color colorT = Title1g.color;
		colorT.a = change / 255;
        Title1g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change -= 5;
	}

	IEnumerator T22()
	{
		Color colorT = Title2g.color;
		colorT.a = change2 / 255;
        Title2g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change2 -= 5;
	}

	IEnumerator T32()
	{
		Color colorT = Title3g.color;
		colorT.a = change3 / 255;
        Title3g.color = colorT;
        yield return new WaitForSeconds(0.000002f);
		change3 -= 5;
	}



	/// <summary>
	/// The first collider entering the trigger starts the sequence, and the titles must already exist
	/// as inactive objects.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		// Only the first entry moves End from 0 to 1. Later entries leave a running stage alone
		// but still set Progress to 5 and activate the titles again.
		if (Global.End == 0)
		{
			Global.End = 1;
		}
		Global.Progress = 5;
		Title1.SetActive(true); 
		Title2.SetActive(true); 
		Title3.SetActive(true); 
		Title4.SetActive(true); 
	}

	public  void Exit()
	{
		Application.Quit();
	}

	// Update is called once per frame
	void Update () {
		if (Global.End == 1)
        {
            StartCoroutine(T1());
			if(change >= 255)
			{
				Global.End = 2;
				GAudioSource.clip = a1;
       			GAudioSource.Play();
				
			}
        }

		if (Global.End == 2)
        {
            StartCoroutine(T2());
			if(change2 >= 255)
			{
				Global.End = 3;
			}
        }

		if (Global.End == 3)
        {
            StartCoroutine(T3());
			if(change3 >= 255)
			{
				Global.End = 4;
			}
        }

		// Stage 4 has nothing of its own and passes straight on to stage 5.
		if (Global.End == 4)
        {
				Global.End = 5;
        }
		if (Global.End == 5)
        {
            StartCoroutine(T4());
			if(change4 >= 255)
			{
				ExitB.SetActive(true);
				Global.End = 6;
			}
        }
	}
}
