/*
 * Plays the wake-up cutscene while the hammer has not been taken (Global.Hflag 0). It is keyed to
 * the Oflag of the older object and to a local flag that timed coroutines advance from 0 to 5. At
 * Oflag 4, three captions show in turn with two sounds and the hero goes from sleeping to awake;
 * at flag 5 the gui and main camera replace the intro camera. The steps last 1, 1, 3, 3 and 3
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class intro : MonoBehaviour {
	
	public AudioSource GAudioSource;
	int a1flag;
	public AudioClip a1;
	int a2flag;
	public AudioClip a2;
	public GameObject gui;
	public GameObject player;
	public Transform playertrans;
	public GameObject Text1;
	public GameObject Text2;
	public GameObject Text3;
	public Animator animator;
	public GameObject maincam;
	public GameObject introcam;
	public int flag = 0;
	public float speed = 0.00001f;
	// Use this for initialization
	void Start () {
		 // The main camera stays off until flag 5 turns it on, unless the hammer was already
		 // taken.
		 if (Global.Hflag == 0)
		 {
		 	maincam.SetActive(false);
		 } 
	}
	
	IEnumerator Time1()     {
	    		float time =1f;
	     	yield return new WaitForSeconds(time);
	     	flag = 1;
	}
	IEnumerator Time2()     {
	    		float time =1f;
	     	yield return new WaitForSeconds(time);
	     	flag = 2;
	}
	IEnumerator Time3()     {
	    		float time =3f;
	     	yield return new WaitForSeconds(time);
	     	flag = 3;
	}
	IEnumerator Time4()     {
	    		float time =3f;
	     	yield return new WaitForSeconds(time);
	     	flag = 4;
	}
	IEnumerator Time5()     {
	    		float time =3f;
	     	yield return new WaitForSeconds(time);
	     	flag = 5;
	}
	// Update is called once per frame
	void Update () {
		
		
		 if (Global.Hflag == 0)
		 {
	// Oflag is looked up by object name and component every frame, so an object named older with
	// an older component has to be present.
	int oflag = GameObject.Find("older").GetComponent<older>().Oflag; 
			 
			 // Until the captions end, the intro camera drifts toward a point above and behind the
			 // hero, with speed scaling both the turn and the move.
			 if (oflag >= 1 && flag <= 3)
			 {
				 Vector3 camvec = new Vector3(playertrans.position.x + 2.5f, playertrans.position.y-2, playertrans.position.z -1);
				 Vector3 next = new Vector3(playertrans.position.x -1, playertrans.position.y+1.5f, playertrans.position.z + 3);
				 Quaternion newzrot = Quaternion.LookRotation(camvec - introcam.transform.position);
				//    //Делаем плавный поворт для того, чтобы не было мгновенного поворота на 180 градусов
				 introcam.transform.rotation = Quaternion.Slerp(introcam.transform.rotation, newzrot, Time.deltaTime * speed);
				 Vector3 position = Vector3.Lerp(introcam.transform.position, next, speed * Time.deltaTime);
				introcam.transform.position = position;
				
				
			}
			// From flag 4 the camera eases toward the (+4, +8, +3) overhead offset, closing a
			// fraction of 2 × deltaTime of the gap per frame.
			if (oflag >= 1 && flag >= 4)
			{
				Vector3 camvec = new Vector3(playertrans.position.x, playertrans.position.y, playertrans.position.z);
				Vector3 start = new Vector3(playertrans.position.x+4, playertrans.position.y+8, playertrans.position.z+3);
				introcam.transform.LookAt(camvec);
				Vector3 next = Vector3.Lerp(introcam.transform.position, start, 2 * Time.deltaTime);
				introcam.transform.position = next;
			}
 
   		if (oflag <= 4 && flag <= 3)
   		{
   			animator.SetBool("sleep", true);
   		}
   		
		if (oflag <= 4 && flag == 5)
   		{
   			animator.SetBool("sleep", false);
   		}
   		if (oflag == 4 && flag == 0)
   		{
   			Text1.SetActive(true);
   			    StartCoroutine(Time1());
   		}
   		 
   		   		if (flag == 1)
   		{
   			
   			animator.SetBool("sleep2", true);
   			Text1.SetActive(true);
			StartCoroutine(Time2());
   		}
   		
   		 
   		 if (flag == 2)
   		{
   			// a1flag keeps the sound to a single play, although this branch runs every frame while
   			// flag is 2.
   			if (a1flag == 0)
   			{
				GAudioSource.PlayOneShot(a1);
   			}
   			a1flag = 1;
   			Text1.SetActive(false);
   			Text2.SetActive(true);
			StartCoroutine(Time3());
   		}
   		if (flag == 3)
   		{
   			if (a2flag == 0)
   			{
				GAudioSource.PlayOneShot(a2);
   			}
   			a2flag = 1;
   			Text2.SetActive(false);
			Text3.SetActive(true);
			
   			StartCoroutine(Time4());
			}
			 if (flag == 4)
				{
					Text3.SetActive(false);	
					animator.SetBool("sleep", false);
					animator.SetBool("sleep2", false);	
					StartCoroutine(Time5());
				}
					if (flag == 5)
				{	
					gui.SetActive(true);
					introcam.SetActive(false);
					maincam.SetActive(true);
				}
				
				}
		
		 }
}
