/*
 * Moves this scene's camera and hero according to Global state: an ending close-up when End is 1
 * or more, duel framing when FightStatus is 1 and Step is 1 or below, and an overhead view in Step
 * 4. Otherwise, unless idle is 1, the camera follows the hero and clicks steer him. Owned gear,
 * including head and cloak, is shown while walking or idle. The branches are not exclusive, so
 * several may move the camera in one step, each starting from where the previous one left it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class habrcamlight : MonoBehaviour {

	//============================LOCATE THE WAY===================================================

	public Transform target2; 							 // объект для переф таргета
	public LayerMask mask;
	public Vector3 targetcord = Vector3.zero; 			// координаты
	public GameObject player; 						 	// объект исследования
	public GameObject ArmorPlay;	
	public GameObject HammerPlay;
	public GameObject ShieldPlay;
	public GameObject HeadPlay;
	public GameObject CloackPlay;
	
	public float radiusNoClick = 3; 					// радиус игнорирования нажатия
	public float speedRotation = 5.0f; 				// скорость поворота
	public float speedMove = 4.0f; 					// скорость движения
	private Vector3 direction; 							// вектор движения объекта
	private Vector3 camvec;
	private RaycastHit hit; 							// данные о попадании луча в объект
	public Rigidbody rb;
	public Animator animator;
    public Camera camera;
    private Transform player2;
    

  
		// Use this for initialization
	void Start () {
        player2 = player.transform;
        camera = GetComponent<Camera>();

    }
    void FixedUpdate () {
	    
		// Ending shot: the camera moves at 30 units per second to (-1, +4, +2) from the hero,
		// looks at a point 1 to the right and 3 back, and walking stops.
		if (Global.End >=1)
	    	{
				Vector3 camvec1 = new Vector3(player2.position.x+1, player2.position.y, player2.position.z-3);
		Vector3 start = new Vector3(player2.position.x-1, player2.position.y+4, player2.position.z+2);
				Vector3 next = Vector3.MoveTowards(transform.position, start, 30 * Time.deltaTime);
				transform.position = next;
				transform.LookAt(camvec1);
				animator.SetBool("walk", false);
				   
	    	}
	    // In a duel the camera frames the hero closely until Step rises above 1.
	    if (Global.FightStatus == 1 )
	    {
	    
	    
	    if (Global.Step <= 1)
		    {
	    Vector3 camvec = new Vector3(player2.position.x-1, player2.position.y, player2.position.z);
        Vector3 start = new Vector3(player2.position.x, player2.position.y+3, player2.position.z+2);
        Vector3 next = Vector3.MoveTowards(transform.position, start, 30 * Time.deltaTime);
        transform.position = next;
        transform.LookAt(camvec);
        	animator.SetBool("walk", false);
		    }
	    }
	    
        if (Global.Step == 4) //Camera on GUI
			{
				camvec = player2.transform.position;
			Vector3 start = new Vector3(player2.position.x+4, player2.position.y+8, player2.position.z+3);
				Vector3 next = Vector3.MoveTowards(transform.position, start, 30 * Time.deltaTime);
				transform.position = next;
				transform.LookAt(camvec);
			}
	    
		    // Free roam needs no duel, no ending and no idle; mini4 sets idle to 1 while its game
		    // runs, so during that game no branch here moves the hero.
		    if (Global.FightStatus != 1 && Global.End <= 0 && Global.idle != 1) //Camera on player
		    {
		    	
        Vector3 start = new Vector3(player2.position.x+4, player2.position.y+8, player2.position.z+3);
        Vector3 next = Vector3.MoveTowards(transform.position, start, 6 * Time.deltaTime);
        transform.position = next;
        
         if (Input.GetMouseButton(0) )
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
                {
                    //Если попали в объект, котороый находиться в слое, обозначенном в маске         
                    target2.position = hit.point; //назначаем позицию в точку попадания
                    targetcord = target2.position;
                }
            }
         
			// With the default speedMove of 4, the hero covers 4 units per second once the target
			// is at least radiusNoClick away on x or z.
			if (Mathf.Abs(player.transform.position.x - target2.transform.position.x) >= radiusNoClick || Mathf.Abs(player.transform.position.z - target2.transform.position.z) >= radiusNoClick)
            {
                //Если мы попали в радиус игнорирования, то он не производит операции
                direction = targetcord - player.transform.position; //определяем вектор движения объекта
                direction = new Vector3(direction.x, 0.0f, direction.z); //Задаем вектор движения без вертикалной компоненты
                direction.Normalize(); //нормализуем вектор
                Quaternion newzrot = Quaternion.LookRotation(direction); //определяем нужный нам поворот
                //Делаем плавный поворт для того, чтобы не было мгновенного поворота на 180 градусов
                player.transform.rotation = Quaternion.Slerp(player.transform.rotation, newzrot, Time.deltaTime * speedRotation);
                Vector3 movement = direction.normalized * speedMove;
                rb.MovePosition(rb.position + movement * Time.deltaTime );
			 animator.SetBool("walk", true);
            }
            else
            {
         		 	animator.SetBool("walk", false);
            }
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
		 	if (Global.Headflag == 1)
		 	{
		 		HeadPlay.SetActive(true);
		 	}
		 	if (Global.Cloackflag == 1)
		 	{
		 		CloackPlay.SetActive(true);
		 	}
        }

      // While idle, no branch here walks the hero, but owned gear is still shown.
      if (Global.idle == 1)
      {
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
		 	if (Global.Headflag == 1)
		 	{
		 		HeadPlay.SetActive(true);
		 	}
		 	if (Global.Cloackflag == 1)
		 	{
		 		CloackPlay.SetActive(true);
		 	}
      }
    }
}
