/*
 * Handlers for UI buttons: ExitBtn quits the application and NewGame loads a scene by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu1 : MonoBehaviour {

	public void ExitBtn()
	{
		Application.Quit();
	}
	
	public void NewGame()
	{
		Application.LoadLevel("142");
	}
}
