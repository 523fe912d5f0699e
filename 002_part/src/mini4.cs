/*
 * Runs a tap mini-game of seven buttons. Start sets Global.idle to 1 so the hero stops, each hit
 * button hides itself and lowers Global.mini4, and a miss resets the count to 7 and shows all
 * seven buttons again. When the count reaches 0 or below, idle is cleared and this object destroys
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class mini4 : MonoBehaviour {
    public GameObject But1 ;
    
    public GameObject But2 ;
    
    public GameObject But3 ;
    
    public GameObject But4 ;
    
    public GameObject But5 ;
    
    public GameObject But6 ;

    public GameObject But7 ;
	
    // Use this for initialization
	void Start () {
	    Global.idle = 1;
	   
	}
	public void CirclePress1() {
        Global.mini4 -= 1;
		But1.SetActive(false);
	}

    public void CirclePress2() {
        Global.mini4 -=1;
		But2.SetActive(false);
    }
	public void CirclePress3() {
        Global.mini4 -=1;
		But3.SetActive(false);
    }
	public void CirclePress4() {
        Global.mini4 -=1;
		 But4.SetActive(false);
    }
	public void CirclePress5() {
        Global.mini4 -=1;
		 But5.SetActive(false);
    }
	public void CirclePress6() {
        Global.mini4 -=1;
		 But6.SetActive(false);
    }
	public void CirclePress7() {
        Global.mini4 -=1;
		But7.SetActive(false);
    }

    public void MissPress() {
       Global.mini4 = 7;
		 But1.SetActive(true);
		 But2.SetActive(true);
		 But3.SetActive(true);
		 But4.SetActive(true);
		 But5.SetActive(true);
		 But6.SetActive(true);
		But7.SetActive(true);
    }
    // Update is called once per frame
	void Update () {
	   // A count that is already 0 or below ends the game on the first frame.
	   if (Global.mini4 <= 0)
       {
	       Global.idle = 0;
       Destroy(gameObject);
       }
	}
	 
}
