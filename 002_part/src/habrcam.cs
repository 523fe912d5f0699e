/*
 * Drives the hero and camera around a turn-based duel against a goblin. Outside a duel (FFlag not
 * 2), FixedUpdate follows the hero with the camera and moves him by click-to-move. With FFlag 2 it
 * frames the pair and walks the shared Global.Step through its stages: 1 framing, 2 choice panel,
 * 3 reveal and resolve, 4 end of duel. The three button handlers store the hero's pick in
 * Global.Fchoise and call fight, which draws the goblin's pick and applies damage through Rwin or
 * Rlose. Timed coroutines move Step back to 2 after each round, or to 4 and then out of the duel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class habrcam : MonoBehaviour {

	
	public Transform target2;
	public LayerMask mask;
	public Vector3 targetcord = Vector3.zero; 			// координаты
	public GameObject player; 						 	// объект исследования
	public GameObject ArmorPlay;	
	public GameObject HammerPlay;
	public GameObject ShieldPlay;
	public float radiusNoClick = 3; 					// радиус игнорирования нажатия
	public float speedRotation = 10.0f; 				// скорость поворота
	public float speedMove = 45.0f; 					// скорость движения
	private Vector3 direction; 							// вектор движения объекта
	private Vector3 camvec;
	private RaycastHit hit; 							// данные о попадании луча в объект
	public Rigidbody rb;
	public Animator animator;
	public Animator Ganimator;
	public Camera camera;
	private Transform player2;		
	public GameObject HPBARS;
	public GameObject Panel;
	public GameObject gparticle;
	public GameObject gparticle2;
	public Image Pup;
	public Image Eup;
	public GameObject Gcloud;
	public GameObject G1;
	public GameObject G2;
	public GameObject G3;
	public GameObject Pcloud;
	public GameObject F1;
	public GameObject F2;
	public GameObject F3;
	public Button B1;
	public Button B2;
	public Button B3;
	/// <summary>
	/// Set while a Time1 started by the framing branch is pending, so FixedUpdate starts only one
	/// per framing; Time1 clears it.
	/// </summary>
	private bool framing;
	/// <summary>
	/// Shows the choice panel at once but enables the three buttons only after half a second.
	/// </summary>
	IEnumerator Panel1() {
		Panel.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		B1.interactable = true;
		B2.interactable = true;
		B3.interactable = true;
	}
	/// <summary>
	/// Delays fight by half a second; the buttons use it when Step is 0 or below.
	/// </summary>
	IEnumerator STime() {
		yield return new WaitForSeconds(0.5f);
		fight();
	}
	
	
	/// <summary>
	/// Ends a round one second after it was resolved: Step returns to 2, which reopens the choice
	/// panel, and all six pick symbols and both clouds are hidden.
	/// </summary>
	IEnumerator Time1() {
		yield return new WaitForSeconds(1);
		framing = false;
		Global.Step = 2;
		G1.SetActive(false);
		G2.SetActive(false);
		G3.SetActive(false);
		F1.SetActive(false);
		F2.SetActive(false);
		F3.SetActive(false);
		Gcloud.SetActive(false);
		Pcloud.SetActive(false);
	}
	/// <summary>
	/// One second after the duel ends, FFlag 3 leaves the duel branch and hands the hero back to
	/// click-to-move; a lost duel (FightStatus 2) then loads the map scene.
	/// </summary>
	IEnumerator Time2() {
		float time =1;
		yield return new WaitForSeconds(time);
		Global.FFlag = 3;
		Global.Step = 1;
		if (Global.FightStatus == 2)
		{
			Application.LoadLevel("global1");
		}
	}
	/// <summary>
	/// Starts the hero's attack animation 0.7 s after a won round.
	/// </summary>
	IEnumerator AAtack() {
		yield return new WaitForSeconds(0.7f);
		StartCoroutine(Atack());
	}
	/// <summary>
	/// The hammer is hidden while the hero takes the hit and shown again after 0.7 s if he has it.
	/// </summary>
	IEnumerator GAtack() {
		HammerPlay.SetActive(false);
		animator.SetBool("dmg",true);
		Ganimator.SetBool("Gatack",true);
		yield return new WaitForSeconds(0.7f);
		animator.SetBool("Pfight",false);
		Ganimator.SetBool("Gatack",false);
		animator.SetBool("dmg",false);
		if (Global.Hflag == 1)
		{
			HammerPlay.SetActive(true);
		}
	}
	IEnumerator GAAtack() {
		yield return new WaitForSeconds(0.7f);
		StartCoroutine(GAtack());
	}
	/// <summary>
	/// Sets the hero's attack flag and the goblin's hurt flag for 0.7 s, then clears both.
	/// </summary>
	IEnumerator Atack() {
		
		Ganimator.SetBool("Gdmg",true);
		
		animator.SetBool("Atack",true);
		yield return new WaitForSeconds(0.7f);
		animator.SetBool("Atack",false);
		Ganimator.SetBool("Gdmg",false);

	}
	/// <summary>
	/// Half a second after the goblin's HP runs out, Step 4 lifts the camera to the overhead view
	/// and hides the HP bars, the goblin's death animation starts and the panel is closed.
	/// </summary>
	IEnumerator win1() {
		yield return new WaitForSeconds(0.5f);
		Global.Step = 4;
		Ganimator.SetBool("gobldead",true);
		animator.SetBool("Atack",false);
		Panel.SetActive(false);
		B1.interactable = false;
		B2.interactable = false;
		B3.interactable = false;
		
	}
	// Use this for initialization
	void Start () {
		player2 = player.transform;
		camera = GetComponent<Camera>();
		
	}
	/// <summary>
	/// The branches are checked in this order and more than one can act in the same step; for
	/// example, Step 4 with FFlag 3 moves the camera in both the overhead branch and the follow
	/// branch.
	/// </summary>
	void FixedUpdate () {
		
		if(Global.Step ==4)
		{
		camvec = player2.transform.position;
			Vector3 start = new Vector3(player2.position.x+4, player2.position.y+8, player2.position.z+3);
			Vector3 next = Vector3.MoveTowards(transform.position, start, 30 * Time.deltaTime);
			transform.position = next;
			transform.LookAt(camvec);
		}
		// Outside a duel the fight animation flags are cleared every step, the camera eases toward
		// an offset of (+4, +8, +3) from the hero at 6 units per second, and clicks steer the
		// hero.
		if (Global.FFlag!=2)
		{
			
			animator.SetBool("Pfight",false);
			animator.SetBool("PfightW",false);
			Ganimator.SetBool("Gfight",false);
			Ganimator.SetBool("GfightW",false);
			animator.SetBool("Atack",false);
			
		Vector3 start1 = new Vector3(player2.position.x+4, player2.position.y+8, player2.position.z+3);
		Vector3 next3 = Vector3.MoveTowards(transform.position, start1, 6 * Time.deltaTime);
		transform.position = next3;
		// While the left button is held, the point hit by a ray from the cursor on the masked
		// layers becomes the new walk target; a miss keeps the old one.
		if (Input.GetMouseButton(0))
		{
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
			{
				//Если попали в объект, котороый находиться в слое, обозначенном в маске         
				target2.position = hit.point; //назначаем позицию в точку попадания
				targetcord = target2.position;
			}
		}

		// The hero walks while the target is at least radiusNoClick away on x or on z; with
		// radiusNoClick 3, a target 2 away on x and 2.5 away on z stops him and sets walk to
		// false.
		if (Mathf.Abs(player.transform.position.x - target2.transform.position.x) >= radiusNoClick ||
		    Mathf.Abs(player.transform.position.z - target2.transform.position.z) >= radiusNoClick)
		{
			//Если мы попали в радиус игнорирования, то он не производит операции
			direction = targetcord - player.transform.position; //определяем вектор движения объекта
			direction = new Vector3(direction.x, 0.0f, direction.z); //Задаем вектор движения без вертикалной компоненты
			direction.Normalize(); //нормализуем вектор
			Quaternion newzrot = Quaternion.LookRotation(direction); //определяем нужный нам поворот
			//Делаем плавный поворт для того, чтобы не было мгновенного поворота на 180 градусов
			player.transform.rotation = Quaternion.Slerp(player.transform.rotation, newzrot, Time.deltaTime * speedRotation);
			// Speed is speedMove units per second along the flattened direction, applied through
			// the Rigidbody.
			Vector3 movement = direction.normalized * speedMove;
			rb.MovePosition(rb.position + movement * Time.deltaTime);
			animator.SetBool("walk", true);
		}
			else
			{
				animator.SetBool("walk", false);
			}
			// Gear is shown once its Global flag is 1; nothing in this class hides it again.
			if (Global.Sflag == 1)
			{
				ShieldPlay.SetActive(true);
			}
			if (Global.Hflag == 1)
			{
				HammerPlay.SetActive(true);
			}
			if (Global.Aflag == 1)
			{
				ArmorPlay.SetActive(true);
			}
		}
	
		
	
		// Duel framing: while Step is 1 or below, the camera rushes to a close shot beside the
		// hero at 30 units per second and looks just past him.
		if (Global.FFlag == 2)
		{
			if (Global.Step <= 1)
			{
				Vector3 camvec = new Vector3(player2.position.x-1, player2.position.y, player2.position.z);
				Vector3 start = new Vector3(player2.position.x, player2.position.y+3, player2.position.z+2);
				Vector3 next = Vector3.MoveTowards(transform.position, start, 30 * Time.deltaTime);
				transform.position = next;
				transform.LookAt(camvec);
				animator.SetBool("walk", false);
				gparticle.SetActive(false);
				// One Time1 is started for this framing; it moves Step to 2 and ends the framing.
				if (!framing)
				{
					framing = true;
					StartCoroutine(Time1());
				}
			}
		}
		// HP bars show for every Step of 2 or more except 4.
		if (Global.Step >= 2 && Global.Step != 4)
		{
			HPBARS.SetActive(true);
		}
		else
		{
			HPBARS.SetActive(false);
		}
		
		// Step 2 puts both fighters into their waiting poses and opens the choice panel; any other
		// Step closes the panel and disables the buttons.
		if (Global.Step == 2)
		{
			animator.SetBool("Pfight", false);
			animator.SetBool("PfightW", true);
			Ganimator.SetBool("Gfight", false);
			Ganimator.SetBool("GfightW", true);
			StartCoroutine(Panel1());
		}
		else
		{
			Panel.SetActive(false);
			B1.interactable = false;
			B2.interactable = false;
			B3.interactable = false;
		}
	}

	/// <summary>
	/// Picks move 1, closes the panel and starts the fight poses before resolving the round; btn2
	/// and btn3 do the same with picks 2 and 3.
	/// </summary>
	public void btn1()
	{
		Panel.SetActive(false);
		B1.interactable = false;
		B2.interactable = false;
		B3.interactable = false;
		animator.SetBool("Pfight", true);
		Ganimator.SetBool("Gfight", true);
		Global.Fchoise = 1;
		if (Global.Step <= 0)
		{
			StartCoroutine(STime()); 
		}
		else
		{

			fight();
		}
	}
	public void btn2()
	{
		Panel.SetActive(false);
		B1.interactable = false;
		B2.interactable = false;
		B3.interactable = false;
		animator.SetBool("Pfight", true);
		Ganimator.SetBool("Gfight", true);

		Global.Fchoise = 2;
		if (Global.Step <= 0)
		{
			StartCoroutine(STime()); 
		}
		else
		{

			fight();
		}


	}
	public void btn3()
	{
		Panel.SetActive(false);
		B1.interactable = false;
		B2.interactable = false;
		B3.interactable = false;
		animator.SetBool("Pfight", true);
		Ganimator.SetBool("Gfight", true);
		Global.Fchoise = 3;
		if (Global.Step <= 0)
		{
			StartCoroutine(STime()); 
		}
		else
		{

			fight();
		}

	}
	/// <summary>
	/// Resolves one round: Step 3 keeps the panel closed, Random.Range(1, 4) gives the goblin a
	/// pick from 1 to 3, and both picks are shown in their clouds.
	/// </summary>
	void fight()
	{
		Global.Step = 3;
		    Global.Echoise = Random.Range(1, 4);
		    Gcloud.SetActive(true);
		    Pcloud.SetActive(true);
		      if (Global.Fchoise == 1)
		    {
			      F1.SetActive(true);
		    }
		      if (Global.Fchoise == 2)
		    {
			      F2.SetActive(true);
		    }
		      if (Global.Fchoise == 3)
		    {
			      F3.SetActive(true);
		    }
		      if (Global.Echoise == 1)
		    {
			      G1.SetActive(true);
		    }
		      if (Global.Echoise == 2)
		    {
			      G2.SetActive(true);
		    }
		      if (Global.Echoise == 3)
		    {
			      G3.SetActive(true);
		    }
		      // Equal picks are a draw and only restart the round.
		      if (Global.Echoise == Global.Fchoise)
		    {
			      RN();
		    }
		      else
		    {
			      // The hero wins when his pick beats the goblin's in the cycle 1 beats 2, 2 beats
			      // 3, 3 beats 1; Fchoise 1 against Echoise 2 goes to Rwin, and Fchoise 2 against
			      // Echoise 1 goes to Rlose.
			      if ((Global.Echoise == 1 && Global.Fchoise == 3) || (Global.Echoise == 2 && Global.Fchoise == 1) || (Global.Echoise == 3 && Global.Fchoise == 2))
			{
				      Rwin();
		    }
			      else
			{
				      Rlose();
			}
		    }
	}
	void RN()
	{
		StartCoroutine(Time1());
	}
	/// <summary>
	/// The hero hits: the goblin loses STR HP, its bar's x scale becomes G1HP divided by G1MAXHP,
	/// the hero's attack plays after 0.7 s, and then either the duel ends or a new round follows.
	/// </summary>
	void Rwin()
	{
		Global.G1HP -= Global.STR;
		float a1 = Global.G1HP /Global.G1MAXHP;
	
		Eup.transform.localScale = new Vector3(a1, 1, 1);
		StartCoroutine(AAtack());
	
		if (Global.G1HP <= 0)
		{
			
			win();
		}
		else
		{
			StartCoroutine(Time1());
		}
		
		
	}
	/// <summary>
	/// The goblin hits: this mirrors Rwin on the hero's HP and bar using the goblin's STR, but the
	/// goblin's attack plays at once rather than after a delay.
	/// </summary>
	void Rlose()
	{
		Global.HP -= Global.G1STR;
		
		float a1 = Global.HP /Global.MAXHP;
		Pup.transform.localScale = new Vector3 (a1, 1, 1);
		StartCoroutine(GAtack());

		if (Global.HP <= 0)
		{
		
			lose();
		}
		else
		{
			StartCoroutine(Time1());
		}
		
	
		
	}
	/// <summary>
	/// Ends a won duel: win1 and Time2 start together, so Step becomes 4 after 0.5 s and the duel
	/// branch is left after 1 s; the pick symbols and clouds are hidden at once.
	/// </summary>
	void win()
	{
		StartCoroutine(win1());
		StartCoroutine(Time2());
		gparticle2.SetActive(true);
		G1.SetActive(false);
		G2.SetActive(false);
		G3.SetActive(false);
		F1.SetActive(false);
		F2.SetActive(false);
		F3.SetActive(false);
		Gcloud.SetActive(false);
		Pcloud.SetActive(false);
	}
	/// <summary>
	/// Ends a lost duel at once with Step 4, closes the panel and puts the hero into the sleep
	/// animation.
	/// </summary>
	void lose()
	{
		Global.Step = 4;

		Panel.SetActive(false);
		B1.interactable = false;
		B2.interactable = false;
		B3.interactable = false;
		StartCoroutine(Time2());
		animator.SetBool("sleep", true);
		G1.SetActive(false);
		G2.SetActive(false);
		G3.SetActive(false);
		F1.SetActive(false);
		F2.SetActive(false);
		F3.SetActive(false);
		Gcloud.SetActive(false);
		Pcloud.SetActive(false);
		// FightStatus 2 records the loss; Time2 loads the global1 scene a second later.
		Global.FightStatus = 2;
		
	}
}
