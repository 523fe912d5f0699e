/*
 * Lets the player pick up a shield by pressing E while within one unit, on both x and z, of the
 * object tagged shidrop. The ImageE prompt shows only while in range and before the pickup. The
 * pickup activates ShieldPlay, hides shield1 and reports to quest1.
 */
using UnityEngine;

public class shield : MonoBehaviour {

    Transform shicord2;
    public GameObject player;
    public GameObject ImageE;
    public GameObject ShieldPlay;
    public GameObject shield1;
    public int flag;
    // Use this for initialization
    void Start()
    {
        shicord2 = GameObject.FindGameObjectWithTag("shidrop").transform;
    }
    // Update is called once per frame
    void Update()
    {
        // The x and z checks are nested, so leaving range on either axis hides the prompt.
        if (Mathf.Abs(player.transform.position.x - shicord2.transform.position.x) <= 1)
        {
            if (Mathf.Abs(player.transform.position.z - shicord2.transform.position.z) <= 1 && flag != 1)
            {
                ImageE.SetActive(true);
                if (Input.GetKey("e"))
                {
                    ShieldPlay.SetActive(true);
                    // flag 1 stops the prompt and the pickup from repeating, even though the
                    // shidrop object stays where it is.
                    flag = 1;
                    // Finds the object named gui by name at the moment of pickup.
                    GameObject.Find("gui").GetComponent<quest1>().shield1();
                    ImageE.SetActive(false);
                    shield1.SetActive(false);
                }
            }
            else
            {
                ImageE.SetActive(false);
            }
        }
        else
        {
            ImageE.SetActive(false);
        }
    }
}
