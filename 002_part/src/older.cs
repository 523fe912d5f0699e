/*
 * Runs a scripted walk for the Older object in numbered stages kept in Oflag. A call to oldflag1
 * starts the walk to Otarg1. On arrival a clip plays and an angry animation holds for a timed
 * wait. The olderangr coroutine then moves it on to walk to Otarg2, where a second clip plays.
 * Update advances most stages, olderangr advances stage 2 to 3, and only outside code leaves stage
 * 0. Nothing in Start or Update runs unless Global.Hflag is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class older : MonoBehaviour {

    public AudioSource GAudioSource;
    /// <summary>
    /// One-shot guard that a1flag keeps for clip a1: it becomes 1 after the first frame of stage 2
    /// and is never reset.
    /// </summary>
    private int a1flag= 0;
    public AudioClip a1;
    /// <summary>
    /// One-shot guard for clip a2, set when Otarg2 is reached.
    /// </summary>
    private int a2flag = 0;
    public AudioClip a2;

    public GameObject Otarg1, Otarg2, Older;
    public Transform Otarg1trans, Otarg2trans;

    public Vector3 targetcord = Vector3.zero;
    /// <summary>
    /// Arrival tolerance: a target counts as reached only when both the x and the z distance are
    /// within this value; y is ignored.
    /// </summary>
    public float radiusNoClick = 3f;
    public float speedRotation = 10f;
    /// <summary>
    /// Units per second; each frame moves speedMove * Time.deltaTime, e.g. 45 * 0.02 = 0.9 units.
    /// </summary>
    public float speedMove = 45f;
    private Vector3 direction;

    public Animator Oanimator;
    /// <summary>
    /// Stage: 0 waits, 1 walks to Otarg1, 2 runs the angry wait, 3 walks to Otarg2, 4 finished;
    /// stage 4 matches no branch in Update.
    /// </summary>
    public int Oflag;
    // Use this for initialization
    void Start()
    {
        if(Global.Hflag == 0)
        {
            Oanimator = Older.GetComponent<Animator>();
        }
    }

    public Rigidbody oldrb;
    /// <summary>
    /// Sets stage 1 without checking the current stage, so a later call would restart the first
    /// walk; taran1 calls it only while Oflag is 0.
    /// </summary>
    public void oldflag1()
    {
        Oflag = 1;
    }
    /// <summary>
    /// Stops walking, then waits for the length of the state playing on layer 0 plus 0.3 s. The
    /// length is read before olderangr is set, so it is that of the state current when the
    /// coroutine starts. It then clears the angry bool and moves to stage 3.
    /// </summary>
    IEnumerator olderangr()
    {
        Oanimator.SetBool("olderwalk", false);
        float time = Oanimator.GetCurrentAnimatorStateInfo(0).length + 0.3f;
        Oanimator.SetBool("olderangr", true);
        yield return new WaitForSeconds(time);
        Oanimator.SetBool("olderangr", false);
        Oflag = 3;
    }

    // Update is called once per frame
    void Update()
    {
        if (Global.Hflag == 0)
        {
            if (Oflag == 1)
            {
                // The walk continues if either axis is farther than radiusNoClick, e.g. dx 5 and
                // dz 1 with radius 3 still walks.
                if (Mathf.Abs(Older.transform.position.x - Otarg1trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Older.transform.position.z - Otarg1trans.transform.position.z) >= radiusNoClick)
                {
                    targetcord = Otarg1trans.position;
                    Oanimator.SetBool("olderwalk", true);
                    direction = targetcord - Older.transform.position;
                    // Zeroing y keeps the turn and the movement on the ground plane.
                    direction = new Vector3(direction.x, 0f, direction.z);
                    direction.Normalize();
                    Quaternion targetRotation = Quaternion.LookRotation(direction);
                    // Each frame turns a fraction deltaTime * speedRotation of the remaining angle
                    // (about 0.16 at 60 fps with 10), so the turn eases in instead of snapping.
                    Older.transform.rotation = Quaternion.Slerp(Older.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                    Vector3 targetVelocity;
                    targetVelocity = direction.normalized * speedMove;
                    oldrb.MovePosition(oldrb.position + targetVelocity * Time.deltaTime);

                    
                }
                // Arrival needs both axes within radiusNoClick; at exactly the boundary the walk
                // branch and this test can both hold in one frame.
                if (Oflag == 1)
                {
                    if (Mathf.Abs(Older.transform.position.x - Otarg1trans.transform.position.x) <= radiusNoClick)
                    {
                        if (Mathf.Abs(Older.transform.position.z - Otarg1trans.transform.position.z) <= radiusNoClick)
                        {
                            Oflag = 2;
                        }
                    }
                }
            }
            if (Oflag == 2)
            {
                // The clip and the angry wait start only on the first frame of stage 2.
                if(a1flag == 0)
                {
                    GAudioSource.PlayOneShot(a1);
                    StartCoroutine(olderangr());
                }
                a1flag = 1;
                // Until the coroutine sets stage 3, this branch only refreshes targetcord and
                // direction each frame; stage 3 recomputes and flattens direction before using it.
                targetcord = Otarg2trans.position;
                direction = targetcord - Older.transform.position;

            }
            if (Oflag == 3)
            {
                // Clears the angry bool on every frame of stage 3, not only the first.
                Oanimator.SetBool("olderangr", false);
                if (Mathf.Abs(Older.transform.position.x - Otarg2trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Older.transform.position.z - Otarg2trans.transform.position.z) >= radiusNoClick)
                {
                    targetcord = Otarg2trans.position;
                    Oanimator.SetBool("olderwalk", true);
                    direction = targetcord - Older.transform.position;
                    direction = new Vector3(direction.x, 0f, direction.z);
                    direction.Normalize();
                    Quaternion targetRotation = Quaternion.LookRotation(direction);
                    Older.transform.rotation = Quaternion.Slerp(Older.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                    Vector3 targetVelocity;
                    targetVelocity = direction.normalized * speedMove;
                    oldrb.MovePosition(oldrb.position + targetVelocity * Time.deltaTime);

                }
                else
                {
                    Oanimator.SetBool("olderwalk", false);
                    // Stage 4 matches no branch, so Update does nothing more for this object.
                    Oflag = 4;
                    if(a2flag == 0)
                    {
                        GAudioSource.PlayOneShot(a2);
                    }
                    a2flag = 1;
                }
            }
            
        }
    }
   
}
