/*
 * Scripts a scene in two phases, with nothing running unless Global.Hflag is 0. First the Taran
 * object moves while flag is 0; near z = -35 target2's animator is set and an impact clip plays
 * once. Then Goplin1 to Goplin4 each pass through stages held in GNflag: 0 walks to its own target
 * and shows its GNboch object, 1 walks to agtarg1, 2 walks to agtarg2, and 3 stops. Stage changes
 * move the target transform itself, and the next frame copies its new position into GNtargetcord.
 * Once all four reach stage 2 or more, the older object's walk is started once.
 */
using UnityEngine;

public class taran1 : MonoBehaviour
{
    Camera camera;
    /// <summary>
    /// One-shot guards for clips a1 to a4; each is set to 1 after its clip first plays and never
    /// reset.
    /// </summary>
    int a1flag = 0;
    int a2flag = 0;
    int a3flag = 0;
    int a4flag = 0;
    /// <summary>
    /// One-shot guard for the impact clip.
    /// </summary>
    int Sflag = 0;
    public AudioClip a1, a2, a3, a4;
    public AudioClip impact;

    public Vector3 targetcord = Vector3.zero;
    /// <summary>
    /// Tolerance on x and z used by every arrival test of the four Goplin objects.
    /// </summary>
    public float radiusNoClick = 3f;
    public float speedRotation = 10f;
    /// <summary>
    /// Shared by Taran and all four Goplin objects: units per second, scaled by Time.deltaTime each
    /// frame.
    /// </summary>
    public float speedMove = 45f;
    private bool onPlace = true;
    private Vector3 direction;
    private RaycastHit hit;
    public Transform target2;
    public LayerMask mask;
    public GameObject Taran;
    public GameObject TaranAn;
    public GameObject Goplin1;
    public GameObject Goplin2;
    public GameObject Goplin3;
    public GameObject Goplin4;
    public GameObject G1boch;
    public GameObject G2boch;
    public GameObject G3boch;
    public GameObject G4boch;
    public GameObject older;
    /// <summary>
    /// Per-Goplin target transforms. At runtime their positions are overwritten with agtarg1trans
    /// and later agtarg2trans, so these scene objects themselves are moved.
    /// </summary>
    public Transform Gtarg1trans, Gtarg2trans, Gtarg3trans, Gtarg4trans;
    public Transform agtarg1trans, agtarg2trans;
    public GameObject Gtarg1, Gtarg2, Gtarg3, Gtarg4, agtarg1, agtarg2;
    public Rigidbody rb;
    public Animator animator;
    private Transform TaranTrans;
    public Animator Ganimator, Tanimator, Ganimator1, Ganimator2, Ganimator3, Ganimator4;
    /// <summary>
    /// flag is 0 while Taran moves and 1 once it has stopped. G1flag to G4flag hold each Goplin's
    /// stage, 0 to 3.
    /// </summary>
    public int flag, G1flag, G2flag, G3flag, G4flag;
    private Vector3 G1direction, G2direction, G3direction, G4direction;
    public Rigidbody G1rb, G2rb, G3rb, G4rb;
    public AudioSource GAudioSource;
    
    /// <summary>
    /// Copies of each Goplin's current target position, refreshed every frame by the else branch of
    /// the Taran test.
    /// </summary>
    public Vector3 G1targetcord = Vector3.zero;
    public Vector3 G2targetcord = Vector3.zero;
    public Vector3 G3targetcord = Vector3.zero;
    public Vector3 G4targetcord = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        // Animators and TaranTrans are fetched only under the same Global.Hflag test that Update
        // uses.
        if(Global.Hflag == 0)
        {
            Ganimator = target2.GetComponent<Animator>();
            Tanimator = TaranAn.GetComponent<Animator>();
            Ganimator1 = Goplin1.GetComponent<Animator>();
            Ganimator2 = Goplin2.GetComponent<Animator>();
            Ganimator3 = Goplin3.GetComponent<Animator>();
            Ganimator4 = Goplin4.GetComponent<Animator>();
            TaranTrans = Taran.transform;
        }
        

    }

    
    // Update is called once per frame
    void Update ()
    {
        if(Global.Hflag == 0)
        {
            // Taran moves only while its z is at least -40 and flag is 0. The first frame that
            // fails either test takes the else branch, which sets flag to 1, so every later frame
            // takes the else branch too.
            if (Taran.transform.position.z >= -40 && flag == 0)
            {
                direction = Taran.transform.position;
                direction = new Vector3(direction.x, 0f, -40f);
                direction.Normalize();
                Vector3 targetVelocity;
                targetVelocity = direction.normalized * speedMove;
                rb.MovePosition(rb.position + targetVelocity * Time.deltaTime);
                // Between z = -35 and -40 target2's animator gets ganim 1 on every frame, but
                // Sflag lets the impact clip play only once.
                if(Taran.transform.position.z <= -35)
                {
                    Ganimator.SetInteger("ganim", 1);
                    if(Sflag == 0)
                    {
                        GAudioSource.PlayOneShot(impact);
                    }
                   
                    Sflag = 1;
                }
                
            }
            else
            {
                Tanimator.SetInteger("Tanim", 1);
                Ganimator1.SetInteger("goblinwalk", 1);
                Ganimator2.SetInteger("goblinwalk", 1);
                Ganimator3.SetInteger("goblinwalk", 1);
                Ganimator4.SetInteger("goblinwalk", 1);
                // flag is never reset, so from now on these animator values are set again each
                // frame and the Goplin objects may start moving.
                flag = 1;
                if (G1flag != 3)
                {
                    // The target is copied each frame, so when Gtarg1trans is moved below, the
                    // walk heads to the new place on the next frame.
                    G1targetcord = Gtarg1trans.position;
                }
                if (G2flag != 2)
                {
                    G2targetcord = Gtarg2trans.position;
                }
                if (G3flag != 3)
                {
                    G3targetcord = Gtarg3trans.position;
                }
                if (G4flag != 3)
                {
                    G4targetcord = Gtarg4trans.position;
                }
                
                
            }
            // Stage 0 walks to the pickup point only once the ram has stopped (flag 1), until it is
            // within radiusNoClick on both x and z.
            if (flag == 1 && G1flag == 0 && (Mathf.Abs(Goplin1.transform.position.x - Gtarg1trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin1.transform.position.z - Gtarg1trans.transform.position.z) >= radiusNoClick))
            {
                G1direction = G1targetcord - Goplin1.transform.position;
                G1direction = new Vector3(G1direction.x, 0f, G1direction.z);
                G1direction.Normalize();
                // Faces along -G1direction, the opposite of the direction it moves in; all four
                // Goplin objects turn this way.
                Quaternion targetRotation = Quaternion.LookRotation(-G1direction);
               
                Goplin1.transform.rotation = Quaternion.Slerp(Goplin1.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G1direction.normalized * speedMove;
                // The step is speedMove * deltaTime along the flattened direction, e.g. 45 * 0.02
                // = 0.9 units a frame.
                G1rb.MovePosition(G1rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G1flag == 0 && Mathf.Abs(Goplin1.transform.position.x - Gtarg1trans.transform.position.x) <= radiusNoClick && Mathf.Abs(Goplin1.transform.position.z - Gtarg1trans.transform.position.z) <= radiusNoClick)
            {
                // Switches the animator from walking to its goblinboch state and shows the G1boch
                // object.
                Ganimator1.SetInteger("goblinwalk", 0);
                Ganimator1.SetInteger("goblinboch", 1);
                G1boch.SetActive(true);
                // Moves the target transform itself onto agtarg1, so the stage 1 walk heads there;
                // all four Goplin targets are sent to the same agtarg1 position.
                Gtarg1trans.position = agtarg1trans.position;
                G1flag = 1;
            }
            // Stages 1 and 2 walk to the current target; stage 0 and a goblin that has left do not.
            if(G1flag >= 1 && G1flag != 3 && (Mathf.Abs(Goplin1.transform.position.x - Gtarg1trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin1.transform.position.z - Gtarg1trans.transform.position.z) >= radiusNoClick))
            {
                G1direction = G1targetcord - Goplin1.transform.position;
                G1direction = new Vector3(G1direction.x, 0f, G1direction.z);
                G1direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G1direction);

                Goplin1.transform.rotation = Quaternion.Slerp(Goplin1.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G1direction.normalized * speedMove;
                G1rb.MovePosition(G1rb.position + targetVelocity * Time.deltaTime);
            }
            else if(flag == 1 && G1flag == 1 && G1flag != 3 && Mathf.Abs(Goplin1.transform.position.x - agtarg1trans.transform.position.x) <= radiusNoClick || Mathf.Abs(Goplin1.transform.position.z - agtarg2.transform.position.z) <= radiusNoClick)
            {
                // Entering stage 2 sends Gtarg1trans on to agtarg2; a1 plays only on the first
                // entry.
                G1flag = 2 ;
                if (a1flag == 0)
                {
                    GAudioSource.PlayOneShot(a1);
                }
                a1flag = 1;
                Gtarg1trans.position = agtarg2trans.position;
            }
            // Reaching z >= 22 sets stage 3 from any stage, and no movement branch accepts stage
            // 3.
            if(Goplin1.transform.position.z >= 22)
            {
                G1flag = 3;
            }


            // Goplin2 follows the same stages as Goplin1 but plays no clips.
            if (flag == 1 && G2flag == 0 && (Mathf.Abs(Goplin2.transform.position.x - Gtarg2trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin2.transform.position.z - Gtarg2trans.transform.position.z) >= radiusNoClick))
            {
                G2direction = G2targetcord - Goplin2.transform.position;
                G2direction = new Vector3(G2direction.x, 0f, G2direction.z);
                G2direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G2direction);

                Goplin2.transform.rotation = Quaternion.Slerp(Goplin2.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G2direction.normalized * speedMove;
                G2rb.MovePosition(G2rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G2flag == 0 && Mathf.Abs(Goplin2.transform.position.x - Gtarg2trans.transform.position.x) <= radiusNoClick && Mathf.Abs(Goplin2.transform.position.z - Gtarg2trans.transform.position.z) <= radiusNoClick)
            {
                Ganimator2.SetInteger("goblinwalk", 0);
                Ganimator2.SetInteger("goblinboch", 1);
                G2boch.SetActive(true);
                // Like the others, the target moves to agtarg1, so Goplin2's stage 1 walk
                // converges on the same point.
                Gtarg2trans.position = agtarg1trans.position;
                G2flag = 1;
            }
            if (G2flag >= 1 && G2flag != 3 && (Mathf.Abs(Goplin2.transform.position.x - Gtarg2trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin2.transform.position.z - Gtarg2trans.transform.position.z) >= radiusNoClick))
            {
                G2direction = G2targetcord - Goplin2.transform.position;
                G2direction = new Vector3(G2direction.x, 0f, G2direction.z);
                G2direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G2direction);

                Goplin2.transform.rotation = Quaternion.Slerp(Goplin2.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G2direction.normalized * speedMove;
                G2rb.MovePosition(G2rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G2flag == 1 && G2flag != 3 && Mathf.Abs(Goplin2.transform.position.x - agtarg1trans.transform.position.x) <= radiusNoClick || Mathf.Abs(Goplin2.transform.position.z - agtarg2.transform.position.z) <= radiusNoClick)
            {
                G2flag = 2;
                // Stage 2 sends Gtarg2trans on to agtarg2.
                Gtarg2trans.position = agtarg2trans.position;
            }
            // Unlike the others, Goplin2 stops at z >= 10 and only from stage 2.
            if (Goplin2.transform.position.z >= 10 && G2flag == 2)
            {
                G2flag = 3;
            }


            // Goplin3 follows the same stages, with clips at its pickup and when it leaves.
            if (flag == 1 && G3flag == 0 && (Mathf.Abs(Goplin3.transform.position.x - Gtarg3trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin3.transform.position.z - Gtarg3trans.transform.position.z) >= radiusNoClick))
            {
                G3direction = G3targetcord - Goplin3.transform.position;
                G3direction = new Vector3(G3direction.x, 0f, G3direction.z);
                G3direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G3direction);

                Goplin3.transform.rotation = Quaternion.Slerp(Goplin3.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G3direction.normalized * speedMove;
                G3rb.MovePosition(G3rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G3flag == 0 && Mathf.Abs(Goplin3.transform.position.x - Gtarg3trans.transform.position.x) <= radiusNoClick && Mathf.Abs(Goplin3.transform.position.z - Gtarg3trans.transform.position.z) <= radiusNoClick)
            {
                Ganimator3.SetInteger("goblinwalk", 0);
                Ganimator3.SetInteger("goblinboch", 1);
                G3boch.SetActive(true);
                // Gtarg3trans moves to agtarg1, giving Goplin3 its stage 1 target.
                Gtarg3trans.position = agtarg1trans.position;
                G3flag = 1;
                // a2 plays once, when Goplin3 reaches its first target.
                if (a2flag == 0)
                {
                    GAudioSource.PlayOneShot(a2);
                }
                a2flag = 1;
            }
            if (G3flag >= 1 && G3flag != 3 && (Mathf.Abs(Goplin3.transform.position.x - Gtarg3trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin3.transform.position.z - Gtarg3trans.transform.position.z) >= radiusNoClick))
            {
                G3direction = G3targetcord - Goplin3.transform.position;
                G3direction = new Vector3(G3direction.x, 0f, G3direction.z);
                G3direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G3direction);

                Goplin3.transform.rotation = Quaternion.Slerp(Goplin3.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G3direction.normalized * speedMove;
                G3rb.MovePosition(G3rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G3flag == 1 && G3flag != 3 && Mathf.Abs(Goplin3.transform.position.x - agtarg1trans.transform.position.x) <= radiusNoClick || Mathf.Abs(Goplin3.transform.position.z - agtarg2.transform.position.z) <= radiusNoClick)
            {
                G3flag = 2;
                Gtarg3trans.position = agtarg2trans.position;
            }
            // Any Goplin3 position at z >= 22 sets stage 3, and a4 plays only on the first such
            // frame.
            if (Goplin3.transform.position.z >= 22)
            {
                G3flag = 3;
                if (a4flag == 0)
                {
                    GAudioSource.PlayOneShot(a4);
                }
                a4flag = 1;
            }


            // Goplin4 follows the same stages as Goplin1, with its clip on entering stage 2.
            if (flag == 1 && G4flag == 0 && (Mathf.Abs(Goplin4.transform.position.x - Gtarg4trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin4.transform.position.z - Gtarg4trans.transform.position.z) >= radiusNoClick))
            {
                G4direction = G4targetcord - Goplin4.transform.position;
                G4direction = new Vector3(G4direction.x, 0f, G4direction.z);
                G4direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G4direction);

                Goplin4.transform.rotation = Quaternion.Slerp(Goplin4.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G4direction.normalized * speedMove;
                G4rb.MovePosition(G4rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G4flag == 0 && Mathf.Abs(Goplin4.transform.position.x - Gtarg4trans.transform.position.x) <= radiusNoClick && Mathf.Abs(Goplin4.transform.position.z - Gtarg4trans.transform.position.z) <= radiusNoClick)
            {
                Ganimator4.SetInteger("goblinwalk", 0);
                Ganimator4.SetInteger("goblinboch", 1);
                G4boch.SetActive(true);
                // Gtarg4trans moves to agtarg1, giving Goplin4 its stage 1 target.
                Gtarg4trans.position = agtarg1trans.position;
                G4flag = 1;
            }
            if (G4flag >= 1 && G4flag != 3 && (Mathf.Abs(Goplin4.transform.position.x - Gtarg4trans.transform.position.x) >= radiusNoClick || Mathf.Abs(Goplin4.transform.position.z - Gtarg4trans.transform.position.z) >= radiusNoClick))
            {
                G4direction = G4targetcord - Goplin4.transform.position;
                G4direction = new Vector3(G4direction.x, 0f, G4direction.z);
                G4direction.Normalize();
                Quaternion targetRotation = Quaternion.LookRotation(-G4direction);

                Goplin4.transform.rotation = Quaternion.Slerp(Goplin4.transform.rotation, targetRotation, Time.deltaTime * speedRotation);

                Vector3 targetVelocity;
                targetVelocity = G4direction.normalized * speedMove;
                G4rb.MovePosition(G4rb.position + targetVelocity * Time.deltaTime);
            }
            else if (flag == 1 && G4flag == 1 && G4flag != 3 && Mathf.Abs(Goplin4.transform.position.x - agtarg1trans.transform.position.x) <= radiusNoClick || Mathf.Abs(Goplin4.transform.position.z - agtarg2.transform.position.z) <= radiusNoClick )
            {
                G4flag = 2;
                // a3 plays once, on Goplin4's first entry into stage 2.
                if (a3flag == 0)
                {
                    GAudioSource.PlayOneShot(a3);
                }
                a3flag = 1;
                Gtarg4trans.position = agtarg2trans.position;
            }
            // As for Goplin1 and Goplin3, z >= 22 sets stage 3 from any stage.
            if (Goplin4.transform.position.z >= 22)
            {
                G4flag = 3;
            }

            // A Goplin already stopped at stage 3 also counts, so this holds once every one has
            // reached stage 2 or left.
            if(G1flag >= 2 && G2flag >= 2 && G3flag >= 2 && G4flag >= 2)
            {
                // Finds the object named older by name every frame this holds and reads its Oflag.
                int oflag = GameObject.Find("older").GetComponent<older>().Oflag;
                
                // oldflag1 is called only while Oflag is 0, so the older walk starts once and its
                // later stages are not reset.
                if (oflag == 0)
                {
                    GameObject.Find("older").GetComponent<older>().oldflag1();
                }
            }
        }
        
    }
}
