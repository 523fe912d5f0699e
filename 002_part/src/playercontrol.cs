/*
 * Moves its own object forward along its facing at speed units per second while W or Up Arrow is
 * held, and quits on Escape.
 */
using UnityEngine;

public class playercontrol : MonoBehaviour {
    public Rigidbody rb;
    public int speed = 5;
    public float speedRotation = 35f;

    public GameObject player;
	// Use this for initialization
	void Start () {
        	
        player = this.gameObject;
        rb = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            // This changes the transform directly rather than going through the Rigidbody fetched
            // in Start.
            player.transform.position += player.transform.forward * speed * Time.deltaTime;

        }
    }

        
}
