/*
 * Runs a turn-based duel in which the player picks one of three moves against a random enemy move,
 * and a cyclic win rule decides who loses HP. Round state lives in the static Global fields,
 * mainly Step. FixedUpdate polls it, Time1 sets it to 2 to open the choice panel, the button
 * handlers and fight set 3, and the win coroutines set 4 and later 0. Each outcome subtracts from
 * the current enemy's or the player's HP, chosen by Global.Progress, and then either starts
 * another round through Time1 or ends the fight. Animation, sound and the shown move objects are
 * switched by timed coroutines that run alongside these state changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class fightsys : MonoBehaviour {



    /// <summary>
    /// Plays a1 for the player's hit in Atack and a2 for the enemy's hit in GAtack.
    /// </summary>
    public AudioSource GAudioSource;

    public AudioClip a1;
    public AudioClip a2;
    
    /// <summary>
    /// Hidden while the enemy attacks, and shown again afterwards only when Global.Hflag is 1.
    /// </summary>
    public GameObject HammerPlay;

    /// <summary>
    /// G1 to G3 show the enemy move matching Echoise 1 to 3. Time1, the win coroutines and lose
    /// hide all three.
    /// </summary>
    public GameObject G1;
    public GameObject G2;
    public GameObject G3;

    public Button B1;
    public Button B2;
    public Button B3;

    public GameObject Gcloud;
    public GameObject Pcloud;

    /// <summary>
    /// F1 to F3 show the player's move matching Fchoise 1 to 3, and are hidden at the same points
    /// as G1 to G3.
    /// </summary>
    public GameObject F1;
    public GameObject F2;
    public GameObject F3;

    /// <summary>
    /// animator drives the player's flags and Ganimator the enemy's.
    /// </summary>
    public Animator animator;
    public Animator Ganimator;

    Transform player2;
    public GameObject player;
    public GameObject gparticle;
    public GameObject gparticle2;


    public GameObject HPBARS;

    public GameObject Panel;

    /// <summary>
    /// Keeps FixedUpdate from starting a second Time1 while one is pending. Time1 clears it when it
    /// finishes.
    /// </summary>
    private bool framing;

    /// <summary>
    /// The panel appears at once, but the buttons respond only half a second later. FixedUpdate
    /// starts this on every physics step while Step is 2.
    /// </summary>
    IEnumerator Panel1 ()
    {
        Panel.SetActive (true);

        yield return new WaitForSeconds(0.5f); // = Temps

        B1.interactable = true;
        B2.interactable = true;
        B3.interactable = true;
    }


    /// <summary>
    /// Used when a button is pressed while Step is 0 or below, delaying fight by half a second.
    /// </summary>
    IEnumerator STime()
    {


        yield return new WaitForSeconds(0.5f); // = Temps

        fight();
    }



    /// <summary>
    /// Ends a round after one second by setting Step to 2, which reopens the choice panel, and by
    /// hiding the shown moves and clouds. It is started by FixedUpdate at fight start, on a draw,
    /// and after any hit that leaves both sides alive.
    /// </summary>
    IEnumerator Time1 ()
    {
     


        yield return new WaitForSeconds(1f); // = Temps
   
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
    /// After one second it sets FFlag to 3 and Step to 1, then loads the map scene.
    /// </summary>
    IEnumerator Time2 ()
    {
        float time = 1f;

        yield return new WaitForSeconds(time); // = Temps
       
        Global.FFlag = 3;
        Global.Step = 1;

        Application.LoadLevel("global1");
    }


    /// <summary>
    /// Delays the player's attack animation by 0.7 seconds relative to the moment fight shows the
    /// moves.
    /// </summary>
    IEnumerator AAtack()
    {
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(Atack());
    }

    /// <summary>
    /// Holds the enemy attack and player damage flags for 0.7 seconds, then clears them. It also
    /// clears Pfight.
    /// </summary>
    IEnumerator GAtack ()
    {
        GAudioSource.PlayOneShot(a2);

        HammerPlay.SetActive(false);

        animator.SetBool("dmg", true);
        Ganimator.SetBool("Gatack", true);
        yield return new WaitForSeconds(0.7f);

        animator.SetBool("Pfight", false);

        Ganimator.SetBool("Gatack", false);
        
        animator.SetBool("dmg", false);

        if (Global.Hflag == 1)
        {
            HammerPlay.SetActive(true);
        }

    }

    /// <summary>
    /// Same enemy hit as GAtack, started 0.7 seconds later.
    /// </summary>
    IEnumerator GAAtack()
    {
        yield return new WaitForSeconds(0.7f);
        StartCoroutine(GAtack());
    }

    /// <summary>
    /// Holds the player attack and enemy damage flags for 0.7 seconds, then clears them.
    /// </summary>
    IEnumerator Atack ()
    {
        GAudioSource.PlayOneShot(a1);

        Ganimator.SetBool("Gdmg", true);
        animator.SetBool("Atack", true);
        yield return new WaitForSeconds(0.7f);
        animator.SetBool("Atack", false);
 
        Ganimator.SetBool("Gdmg", false);

    }


    /// <summary>
    /// After half a second, sets Step to 4, which hides the HP bars and keeps the panel closed, and
    /// sets FightStatus to 0 so FixedUpdate starts no new round. step0 returns Step to 0 one second
    /// later. win2 to win4 match this except for the Progress value written; each writes back the
    /// value that selected it in win.
    /// </summary>
    IEnumerator win1 ()
    {
        yield return new WaitForSeconds(0.5f);
        Global.Step = 4;


        Ganimator.SetBool("gobldead", true);
        animator.SetBool("Atack", false);

        Panel.SetActive (false);
        
        B1.interactable = false;
        B2.interactable = false;
        B3.interactable = false;

        gparticle2.SetActive(true);
      

        Global.FightStatus = 0;

        G1.SetActive(false);
        G2.SetActive(false);
        G3.SetActive(false);

        F1.SetActive(false);
        F2.SetActive(false);
        F3.SetActive(false);

       




        Gcloud.SetActive(false);
        Pcloud.SetActive(false);

        animator.SetBool("Pfight", false);
        animator.SetBool("PfightW", false);

        Global.Progress = 1;

        StartCoroutine(step0());
    }

    IEnumerator win2()
    {
        yield return new WaitForSeconds(0.5f);
        Global.Step = 4;
        

        Ganimator.SetBool("gobldead", true);
        animator.SetBool("Atack", false);

        Panel.SetActive(false);

        B1.interactable = false;
        B2.interactable = false;
        B3.interactable = false;

        gparticle2.SetActive(true);
        
        Global.FightStatus = 0;

        G1.SetActive(false);
        G2.SetActive(false);
        G3.SetActive(false);

        F1.SetActive(false);
        F2.SetActive(false);
        F3.SetActive(false);
      
        Gcloud.SetActive(false);
        Pcloud.SetActive(false);

        animator.SetBool("Pfight", false);
        animator.SetBool("PfightW", false);

        Global.Progress = 2;

        StartCoroutine(step0());
    }

    IEnumerator win3()
    {
        yield return new WaitForSeconds(0.5f);
        Global.Step = 4;
        

        Ganimator.SetBool("gobldead", true);
        animator.SetBool("Atack", false);

        Panel.SetActive(false);

        B1.interactable = false;
        B2.interactable = false;
        B3.interactable = false;

        gparticle2.SetActive(true);
        
        Global.FightStatus = 0;

        G1.SetActive(false);
        G2.SetActive(false);
        G3.SetActive(false);

        F1.SetActive(false);
        F2.SetActive(false);
        F3.SetActive(false);

        Gcloud.SetActive(false);
        Pcloud.SetActive(false);

        animator.SetBool("Pfight", false);
        animator.SetBool("PfightW", false);

        Global.Progress = 3;

        StartCoroutine(step0());
    }

    IEnumerator win4()
    {
        yield return new WaitForSeconds(0.5f);
        Global.Step = 4;
        

        Ganimator.SetBool("gobldead", true);
        animator.SetBool("Atack", false);

        Panel.SetActive(false);

        B1.interactable = false;
        B2.interactable = false;
        B3.interactable = false;

        gparticle2.SetActive(true);
     
        Global.FightStatus = 0;

        G1.SetActive(false);
        G2.SetActive(false);
        G3.SetActive(false);

        F1.SetActive(false);
        F2.SetActive(false);
        F3.SetActive(false);
      
        Gcloud.SetActive(false);
        Pcloud.SetActive(false);

        animator.SetBool("Pfight", false);
        animator.SetBool("PfightW", false);

        Global.Progress = 4;

        StartCoroutine(step0());
    }


    /// <summary>
    /// Returns Step to 0 one second after a win, so the HP bars stay hidden.
    /// </summary>
    IEnumerator step0()
    {
        yield return new WaitForSeconds(1f);

        Global.Step = 0;

       
    }


    // Use this for initialization
    void Start () {

        // player2 is filled only here, from the player object.
        player2 = player.transform;

    }
	
	void FixedUpdate () {

        // Once FightStatus is 1 and Step is at most 1, a single Time1 is started; it lands one
        // second later and sets Step to 2.
        if (Global.FightStatus == 1 && Global.Step <= 1)
        {
            gparticle.SetActive(false);
            if (!framing)
            {
                framing = true;
                StartCoroutine(Time1());
            }
        }


        // The bars show for Step 2, 3 and values above 4, and hide for Step 0, 1 and 4.
        if (Global.Step >= 2 && Global.Step != 4)
        {
            HPBARS.SetActive(true);
        }
        else
        {
            HPBARS.SetActive(false);
        }

        // While Step is 2, the waiting-pose flags are reapplied on every physics step. Any other
        // Step hides the panel and locks the buttons on every step, which covers Step 3 while a
        // fight resolves.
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
            Panel.SetActive (false);
            B1.interactable = false;
            B2.interactable = false;
            B3.interactable = false;
        }
    }


    /// <summary>
    /// btn1 to btn3 share one body and differ only in the Fchoise they set (1, 2 or 3). The panel
    /// is hidden and the buttons locked before the move resolves. With Step at 0 or below, the
    /// fight is delayed by STime; otherwise it resolves at once.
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
    /// Setting Step to 3 keeps FixedUpdate from reopening the panel while the outcome plays out.
    /// </summary>
    void fight()
    {
        Global.Step = 3;

        // The int overload excludes the upper bound, so Echoise is 1, 2 or 3.
        Global.Echoise = Random.Range(1, 4);

        Gcloud.SetActive(true);
        Pcloud.SetActive(true);

        if (Global.Fchoise == 1)
        {
            F1.SetActive (true);
        }
        if (Global.Fchoise == 2)
        {
            F2.SetActive (true);
        }
        if (Global.Fchoise == 3)
        {
            F3.SetActive (true);
        }

        if (Global.Echoise == 1)
        {
            G1.SetActive (true);
        }
        if (Global.Echoise == 2)
        {
            G2.SetActive (true);
        }
        if (Global.Echoise == 3)
        {
            G3.SetActive (true);
        }

        // Player 1 beats enemy 2, 2 beats 3, and 3 beats 1. For example, Fchoise 3 against Echoise
        // 1 goes to Rwin, and Fchoise 1 against Echoise 3 goes to Rlose.
        if (Global.Echoise == Global.Fchoise)
        {
            RN();
        }
        else if ((Global.Echoise == 1 && Global.Fchoise == 3) || (Global.Echoise == 2 && Global.Fchoise == 1) || (Global.Echoise == 3 && Global.Fchoise == 2))
        {
            Rwin();
        }
        else
        {
            Rlose();
        }

    }

    /// <summary>
    /// A draw changes no HP and only starts the next round.
    /// </summary>
    void RN()
    {
        StartCoroutine(Time1());
    }

    /// <summary>
    /// Progress 1 to 4 selects which enemy HP field loses STR. With G1HP 10 and STR 4, the first
    /// win leaves 6 and starts Time1, the second leaves 2, and the third reaches -2 and calls win.
    /// A Progress outside 1 to 4 changes nothing and starts no Time1, so Step stays 3.
    /// </summary>
    void Rwin()
    {
        if (Global.Progress == 1)
        {
            Global.G1HP -= Global.STR;

            // Started before the HP check, so the attack animation plays whether or not this hit
            // ends the fight.
            StartCoroutine(AAtack());

            if (Global.G1HP <= 0)
            {
                win();

            }
            else
            {
                StartCoroutine (Time1());
            }
        }
        if (Global.Progress == 2)
        {
            Global.G2HP -= Global.STR;

            StartCoroutine(AAtack());

            if (Global.G2HP <= 0)
            {
                win();

            }
            else
            {
                StartCoroutine(Time1());
            }
        }
        if (Global.Progress == 3)
        {
            Global.G3HP -= Global.STR;

            StartCoroutine(AAtack());

            if (Global.G3HP <= 0)
            {
                win();



            }
            else
            {
                StartCoroutine(Time1());
            }
        }
        if (Global.Progress == 4)
        {
            Global.G4HP -= Global.STR;

            StartCoroutine(AAtack());

            if (Global.G4HP <= 0)
            {
                win();



            }
            else
            {
                StartCoroutine(Time1());
            }
        }
        
    }

    /// <summary>
    /// Progress selects which enemy strength is taken from the player's HP. For example, with HP 5
    /// and G2STR 3 at Progress 2, HP becomes 2 and Time1 starts another round.
    /// </summary>
    void Rlose()
    {
        if (Global.Progress == 1)
        {
            Global.HP -= Global.G1STR;
        }
        if (Global.Progress == 2)
        {
            Global.HP -= Global.G2STR;
        }
        if (Global.Progress == 3)
        {
            Global.HP -= Global.G3STR;
        }
        if (Global.Progress == 4)
        {
            Global.HP -= Global.G4STR;
        }

        // The enemy hit starts at once, unlike the player's hit, which waits in AAtack.
        StartCoroutine(GAtack());

        // HP of zero or below ends the fight and loads the map scene; any other value goes back to
        // picking.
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
    /// Dispatches to the win coroutine matching Progress. A value outside 1 to 4 starts none.
    /// </summary>
    void win()
    {
        if (Global.Progress == 1)
        {
            StartCoroutine(win1());
        }
        if (Global.Progress == 2)
        {
            StartCoroutine(win2());
        }
        if (Global.Progress == 3)
        {
            StartCoroutine(win3());
        }
        if (Global.Progress == 4)
        {
            StartCoroutine(win4());
        }
        
    }

    /// <summary>
    /// Step and FightStatus are cleared, so the polling in FixedUpdate does not restart a round while
    /// the "sleep" animation plays. Time2 loads the map scene a second later.
    /// </summary>
    void lose()
    {
        Global.Step = 0;


        Panel.SetActive(false);

        B1.interactable = false;
        B2.interactable = false;
        B3.interactable = false;

        // Time2 waits one second before reading or changing anything, so the state set after this
        // call is already in place when it loads the map.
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
        Global.FightStatus = 0;

    }


}
