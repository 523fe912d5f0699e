/*
 * Runs the hub's dialogue, talk, heal and death scenes as step machines driven by Update.
 * Global.Dialog (0, 2, 4 or 6) picks a scripted scene, Global.HP <= 0 the death scene and TalkFlag
 * the talk scene. Next selects the step and rises with each nextBTN press. DialogFlag, cleared as
 * a step starts and set by nextBTN or a closing step, lets each step start once. Closing steps
 * reset Next, clear Global.idle and usually move Global.Dialog on. Update also shows the talk and
 * heal buttons and swaps the Level objects by Global.Progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GlobalHeal : MonoBehaviour {
/// <summary>
/// Random choice of talk line, 1 to 3.
/// </summary>
public int Tcount = 0;
/// <summary>
/// Step index inside the current scene; nextBTN raises it and the closing coroutines put it back to
/// 0.
/// </summary>
public int Next = 0;

/// <summary>
/// 1 when Update may start the next step, so the opening scene begins on the first frame.
/// </summary>
public int DialogFlag =1;

public int DF = 0;

/// <summary>
/// Set to 1 by btn1 to arm the talk scene; hidetalk1 clears it.
/// </summary>
public int TalkFlag = 0;


public GameObject Level1;
public GameObject Level1gobl;
public GameObject Level1flag;

public GameObject Level2;
public GameObject Level2gobl;
public GameObject Level2flag;

public GameObject Level3;
public GameObject Level3gobl;
public GameObject Level3flag;

public GameObject Level4;
public GameObject Level4gobl;
public GameObject Level4flag;


public GameObject Star;
public GameObject Cloud;
public GameObject Cloud2;
public GameObject Dead1;
public GameObject Dead2;
public GameObject Dead3;
public GameObject TDialog01;
public GameObject TDialog02;

public GameObject TDialog21;
public GameObject TDialog22;
public GameObject TDialog23;

public GameObject TDialog41;
public GameObject TDialog42;

public GameObject TDialog61;
public GameObject TDialog62;

public GameObject TDialogLeg;
public GameObject TDialogthx;
public GameObject TDialog2;
public GameObject TDeads;

public Button Talkbutton;
public Button Healbutton;

public GameObject Healbutton2;
public GameObject Talkbutton2;




/// <summary>
/// Refills HP to MAXHP and shows TDeads for two seconds with both buttons disabled and Global.idle
/// set to 1. It then hides the talk lines and enables the buttons again.
/// </summary>
IEnumerator Healtalk1()
    {
		Global.idle = 1;
        Cloud2.SetActive(true);
		Talkbutton.interactable = false;
        Healbutton.interactable = false;
		Global.HP = Global.MAXHP;
		TDeads.SetActive(true);
        yield return new WaitForSeconds(2);
        Cloud2.SetActive(false);
		TDialogLeg.SetActive(false);
		TDialogthx.SetActive(false);
		TDeads.SetActive(false);
		Global.idle = 0;
		Talkbutton.interactable = true;
        Healbutton.interactable = true;
     }
	 /// <summary>
	 /// DialogFlag is cleared before the wait, so Update does not start this again during the half
	 /// second.
	 /// </summary>
	 IEnumerator talk1()
    {
		DialogFlag = 0;
		Global.TDflag = 1;
		Global.idle = 1;
		
		yield return new WaitForSeconds(0.5f);
        Cloud2.SetActive(true);
		Talkbutton.interactable = false;
        Healbutton.interactable = false;


		// With int bounds Random.Range leaves out the upper one, so Tcount is 1, 2 or 3 and
		// exactly one line is shown.
		Tcount = Random.Range(1,4);
		
		if (Tcount == 1)
		{
			TDialogLeg.SetActive(true);
		} 
		if (Tcount == 2)
		{
			TDialogthx.SetActive(true);
		}
		if (Tcount == 3)
		{
			TDialog2.SetActive(true);
		}
     }
	 /// <summary>
	 /// Hides every talk line at once. After 0.1 s it restores DialogFlag and puts Next and
	 /// TalkFlag back to 0, so Update does not open another talk.
	 /// </summary>
	 IEnumerator hidetalk1()
    {
        Cloud2.SetActive(false);
		TDialogLeg.SetActive(false);
		TDialogthx.SetActive(false);
		TDialog2.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		DialogFlag = 1;
		Global.idle = 0;
		Next = 0;
		TalkFlag = 0;
		Talkbutton.interactable = true;
        Healbutton.interactable = true;
		
     }
	 public void btn1()
	 {
	 TalkFlag = 1;
	}
	
	/// <summary>
	/// Raising Next and setting DialogFlag lets Update start the following step of whichever scene
	/// is active on the next frame.
	/// </summary>
	public void nextBTN()
	 {
	 Next += 1;
	 DialogFlag = 1;
	 }
	 
	 public void Healbtn1()
	 {
		StartCoroutine(Healtalk1());
	 }
	 
	 
/// <summary>
/// Opening steps clear DialogFlag before their two 0.5 s waits, so the frames in between do not
/// start them again. Star appears first, then Cloud and the text half a second later.
/// </summary>
IEnumerator Dialog01()
	 {
		DialogFlag = 0;
	 	
		Global.idle = 1;
		
		yield return new WaitForSeconds(0.5f);
		Star.SetActive(true);
		yield return new WaitForSeconds(0.5f);
        Cloud.SetActive(true);
		TDialog01.SetActive(true);
	}
	
	 /// <summary>
	 /// Middle steps swap the previous text for the next one; Dialog22, Dialog23, Dialog42 and
	 /// Dialog62 follow the same pattern.
	 /// </summary>
	 IEnumerator Dialog02()
	 {
		DialogFlag = 0;
        TDialog01.SetActive(false);
		Cloud.SetActive(true);
		TDialog02.SetActive(true);
		yield return new WaitForSeconds(0.1f);
  
    }
	IEnumerator Dialog21()
	 {
		DialogFlag = 0;
		Global.TDflag = 0;
		Global.idle = 1;
		
		yield return new WaitForSeconds(0.5f);
		Star.SetActive(true);
		yield return new WaitForSeconds(0.5f);
        Cloud.SetActive(true);
		TDialog21.SetActive(true);
	}
	
	 IEnumerator Dialog22()
	 {
		DialogFlag = 0;
        TDialog21.SetActive(false);
		Cloud.SetActive(true);
		TDialog22.SetActive(true);
		yield return new WaitForSeconds(0.1f);
  
    }
	 IEnumerator Dialog23()
	 {
		DialogFlag = 0;
        TDialog22.SetActive(false);
		Cloud.SetActive(true);
		TDialog23.SetActive(true);
		yield return new WaitForSeconds(0.1f);
  
    }
/// <summary>
/// Clearing Global.TDflag hides Talkbutton2 and Healbutton2 for the scene, because Update shows
/// them only when Dialog is 3 or more and TDflag is 1.
/// </summary>
IEnumerator Dialog41()
	 {
		Global.TDflag = 0;
		Global.idle = 1;
		DialogFlag = 0;
		yield return new WaitForSeconds(0.5f);
		Star.SetActive(true);
		yield return new WaitForSeconds(0.5f);
        Cloud.SetActive(true);
		TDialog41.SetActive(true);
	}
	
	 IEnumerator Dialog42()
	 {
		DialogFlag = 0;
        TDialog41.SetActive(false);
		Cloud.SetActive(true);
		TDialog42.SetActive(true);
		yield return new WaitForSeconds(0.1f);
  
    }
	
	
	
	IEnumerator Dialog61()
	 {
		Global.TDflag = 0;
		Global.idle = 1;
		DialogFlag = 0;
		yield return new WaitForSeconds(0.5f);
		Star.SetActive(true);
		yield return new WaitForSeconds(0.5f);
        Cloud.SetActive(true);
		TDialog61.SetActive(true);
	}
	
	 IEnumerator Dialog62()
	 {
		DialogFlag = 0;
        TDialog61.SetActive(false);
		Cloud.SetActive(true);
		TDialog62.SetActive(true);
		yield return new WaitForSeconds(0.1f);
  
    }
	
	/// <summary>
	/// Death scene opening, started when Global.HP &lt;= 0 with Next at 0.
	/// </summary>
	IEnumerator Dead11()
	 {
		Global.TDflag = 0;
		Global.idle = 1;
		DialogFlag = 0;
		yield return new WaitForSeconds(0.5f);
		Star.SetActive(true);
		yield return new WaitForSeconds(0.5f);
        Cloud.SetActive(true);
		Dead1.SetActive(true);
	}
	
	 IEnumerator Dead22()
	 {
		DialogFlag = 0;
		Dead1.SetActive(false);
		Dead2.SetActive(true);
		yield return new WaitForSeconds(0.1f);
  
    }
	
	 /// <summary>
	 /// Refilling HP to MAXHP is what ends the death scene, since Update starts it only while HP
	 /// &lt;= 0. Setting TDflag to 1 brings the buttons back.
	 /// </summary>
	 IEnumerator HideDead()
	 {
		Dead2.SetActive(false);
		Cloud.SetActive(false);
		Star.SetActive(false);
		Global.idle = 0;
		Global.TDflag = 1;
		yield return new WaitForSeconds(0.1f);
		DialogFlag = 1;
		Next = 0;
		Global.HP = Global.MAXHP;
    }
	
	/// <summary>
	/// Sets Global.Dialog to 1, which has no scene in Update, so nothing scripted runs until
	/// ArmorDrop sets Dialog to 2.
	/// </summary>
	IEnumerator hideDialog0()
	 {
	 	Global.Dialog = 1;
		Global.idle = 0;
		TDialog02.SetActive(false);
		Cloud.SetActive(false);
		Star.SetActive(false);
		Next = 0;
		yield return new WaitForSeconds(0.1f);
		DialogFlag = 1;
	}
	/// <summary>
	/// Dialog 3 with TDflag 1 shows the talk and heal buttons until HeadDrop sets Dialog to 4.
	/// </summary>
	IEnumerator hideDialog2()
	 {
	    Global.Dialog = 3;
		Global.TDflag = 1;
		Global.idle = 0;
		TDialog23.SetActive(false);
		Cloud.SetActive(false);
		Star.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		DialogFlag = 1;
		Next = 0;
		
		
	}
	/// <summary>
	/// Global.Dialog ends at 5 and TDflag at 1, so the buttons show until CloackDrop sets Dialog to
	/// 6.
	/// </summary>
	IEnumerator hideDialog4()
	 {
		Global.Dialog = 3;
		Global.idle = 0;
		Global.Dialog = 5;
		Global.TDflag = 1;
		TDialog42.SetActive(false);
		Cloud.SetActive(false);
		Star.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		DialogFlag = 1;
		Next = 0;
		
	}
	
	/// <summary>
	/// Global.Dialog ends at 5, with TDflag 1 so the buttons show again.
	/// </summary>
	IEnumerator hideDialog6()
	 {
	 	Global.Dialog = 7; 
		Global.idle = 0;
		Global.Dialog = 5;
		Global.TDflag = 1;
		TDialog62.SetActive(false);
		Cloud.SetActive(false);
		Star.SetActive(false);
		yield return new WaitForSeconds(0.1f);
		DialogFlag = 1;
		Next = 0;
	}
	
	/// <summary>
	/// Hides the first three level flags; Update turns each on again once Global.Progress passes
	/// its level.
	/// </summary>
	void Start () {
	DialogFlag = 1;

	Level1flag.SetActive(false); 
	Level2flag.SetActive(false); 
	Level3flag.SetActive(false); 
	
	}
	
	// Update is called once per frame
	void Update () {

		if (TalkFlag == 1)
		{
			if (Next == 0 && DialogFlag == 1)
			{
			StartCoroutine(talk1());
			}
		
			if (Next == 1 && DialogFlag == 1)
			{
			StartCoroutine(hidetalk1());
			}
		
		}
		
		// The death scene takes three presses: Dead11 at Next 0, Dead22 at 1, HideDead at 2.
		if (Global.HP <= 0)
		{
			if (Next == 0 && DialogFlag == 1)
			{
			StartCoroutine(Dead11());
			}
		
			if (Next == 1 && DialogFlag == 1)
			{
			StartCoroutine(Dead22());
			}
			
			if (Next == 2 && DialogFlag == 1)
			{
			StartCoroutine(HideDead());
			}
		
		}
		
		
		if (Global.Dialog ==0)
		{
		if (Next == 0 && DialogFlag == 1)
		{
			StartCoroutine(Dialog01());
		}

		if (Next == 1 && DialogFlag == 1)
		{
 			StartCoroutine(Dialog02());
      	} 
		
		if (Next == 2 && DialogFlag == 1)
		{
 			StartCoroutine(hideDialog0());
      	} 
		}
		
		if (Global.Dialog ==2)
		{
		if (Next == 0 && DialogFlag == 1)
		{
			StartCoroutine(Dialog21());
		}

		if (Next == 1 && DialogFlag == 1)
		{
 			StartCoroutine(Dialog22());
      	} 
		
		if (Next == 2 && DialogFlag == 1)
		{
 			StartCoroutine(Dialog23());
      	} 
		if (Next == 3 && DialogFlag == 1)
		{
 			StartCoroutine(hideDialog2());
      	} 
		}
		
		if (Global.Dialog ==4)
		{
		if (Next == 0 && DialogFlag == 1)
		{
			StartCoroutine(Dialog41());
		}

		if (Next == 1 && DialogFlag == 1)
		{
 			StartCoroutine(Dialog42());
      	} 
		
		
		if (Next == 2 && DialogFlag == 1)
		{
 			StartCoroutine(hideDialog4());
      	} 
		
		}
		
		if (Global.Dialog ==6)
		{
		if (Next == 0 && DialogFlag == 1)
		{
			StartCoroutine(Dialog61());
		}

		if (Next == 1 && DialogFlag == 1)
		{
 			StartCoroutine(Dialog62());
      	} 
		
		
		if (Next == 2 && DialogFlag == 1)
		{
 			StartCoroutine(hideDialog6());
      	} 
		
		}
		
		
		// The talk and heal buttons show only after the opening scenes (Dialog 3 or more) and
		// while no scene has cleared TDflag.
		if (Global.Dialog >=3 && Global.TDflag == 1)
		{
		Talkbutton2.SetActive(true);
		Healbutton2.SetActive(true);
		}
		
		else
		{
		Talkbutton2.SetActive(false); 
		Healbutton2.SetActive(false); 
		}
		
		
		// These checks build on each other: at Progress 3, for example, both level 1 and level 2
		// objects are hidden and both their flags shown.
		if (Global.Progress >=2)
		{
		Level1.SetActive(false);
		Level1gobl.SetActive(false);
		Level1flag.SetActive(true); 
		
		}
		
		if (Global.Progress >=3)
		{
		Level2.SetActive(false);
		Level2gobl.SetActive(false);
		Level2flag.SetActive(true); 
		}
		
		if (Global.Progress >=4)
		{
		Level3.SetActive(false);
		Level3gobl.SetActive(false);
		Level3flag.SetActive(true);
		
		}

		
		// Then only the current level's object is switched on. At Progress 4, for example, Level4
		// is on and Levels 1 to 3 are off. At Progress 5 none of these four blocks runs.
		if (Global.Progress ==1)
		{
		Level1.SetActive(true);
		Level2.SetActive(false);
		Level3.SetActive(false);
		Level4.SetActive(false);
		
		}
		
		
		if (Global.Progress ==2)
		{
		Level2.SetActive(true);
		Level1.SetActive(false);
		Level3.SetActive(false);
		Level4.SetActive(false);
		}
		
		if (Global.Progress ==3)
		{
		Level3.SetActive(true);
		Level1.SetActive(false);
		Level2.SetActive(false);
		Level4.SetActive(false);
		}
	
	if (Global.Progress ==4)
		{
		Level4.SetActive(true);
		Level1.SetActive(false);
		Level2.SetActive(false);
		Level3.SetActive(false);
		}	
	
		
		
		
	}
}
