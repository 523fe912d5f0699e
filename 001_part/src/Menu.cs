/*
 * Turns a clicked object into a menu button that either quits the application or loads the level
 * named "142", depending on two flags.
 */
using System;
using UnityEngine;

[Serializable]
public partial class Menu : MonoBehaviour
{
    public bool isQuitButton, isGameButton;

    public Menu()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseUp()
    {
        // If both flags are set, quitting wins; if neither is set, releasing the mouse does
        // nothing.
        if (isQuitButton)
            Application.Quit();
        else
            if (isGameButton)
                Application.LoadLevel("142");
    }

    public virtual void Main()
    {
    }
}
