/*
 * Loads the global1 scene when any collider enters this object's trigger.
 */
using UnityEngine;

public class level_global : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        Application.LoadLevel("global1");
    }
}
