/*
 * Runs an enemy mech that idles until its public attack flag is set and then keeps aiming and
 * firing a ray at the player. kontroler repeats each second and cycles idle animations. Once
 * attack is true it stops repeating and hands over to startAttack. startAttack either schedules a
 * shot through trafionyGracz or plays a turn animation that Update follows with rotation. Trigger
 * enter and exit keep playerInBox up to date, which gates shooting, and przestanAtakowac restores
 * the idle cycle.
 */
using UnityEngine;

public class mechCtrl : MonoBehaviour
{
    public AudioSource aSource;
    public Animator anim;
    /// <summary>
    /// Idle counter, stepped once per kontroler call.
    /// </summary>
    public int zmienAnim;
    [Header("Walka")]
    public GameObject wrakRobota;
    public GameObject[] sygnal;
    public bool attack = false;
    public LineRenderer rayLine;
    public Transform rayLineTransform;
    GameObject mainChar;
    Vector3 posGracza;
    /// <summary>
    /// The two ray-line points, rebuilt by startAttack: the sygnal[1] position and the player
    /// raised 2 units.
    /// </summary>
    Vector3[] punkty;
    public GameObject plomienRobota;
    Animator animGracza;
    mainCharacterCtrl mCh;
    bool playerInBox;
    bool szukajGracza;
    float stopien;
    public int mojeZdrowie = 100;
    
    

    void Start()
    {
        // The player's Awake clears this list and runs earlier, so this entry survives.
        globalData.dataGlobal.auta.Add(this.gameObject);
        mainChar = GameObject.FindGameObjectWithTag("Player");
        animGracza = mainChar.GetComponent<Animator>();
        InvokeRepeating("kontroler",00f,1.0f);
    }
    void Update()
    {
        if (szukajGracza)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("mech_obrot"))
            {
                // Turns one degree per frame, so the turn speed depends on frame rate. It stops
                // once the animator leaves mech_obrot.
                transform.RotateAround(transform.position, Vector3.up, -1.0f);
            }else{
                szukajGracza = false;
            }
        }
        
    }

    void kontroler()
    {
        if (!attack)
        {
            // Plays mech_idle_cd at 3, mech_idle_cd2 at 6 and mech_idle at 9, each with the sound.
            // After the reset to 0 the increment makes the next cycle count 1 to 9, which is nine
            // seconds at one call a second.
            if (zmienAnim == 3)
            {
                anim.Play("mech_idle_cd");
                aSource.Play();
            }else if (zmienAnim == 6)
            {
                anim.Play("mech_idle_cd2");
                aSource.Play();
            }
            else if (zmienAnim == 9)
            {
                anim.Play("mech_idle");
                zmienAnim = 0;
                aSource.Play();
            }
            zmienAnim++;
        }else{
            // Stopping the repeat keeps attack calls from stacking up; startAttack follows after
            // 0.2 to 0.7 s.
            CancelInvoke("kontroler");
            rayLine.enabled = false;
            sygnal[0].SetActive(false);
            sygnal[1].SetActive(true);
            Invoke("startAttack",Random.Range(0.2f,0.7f));
        }
        
    }

    void startAttack()
    {
        rayLine.enabled = false;
        punkty = new Vector3[2];
        punkty[0] = sygnal[1].transform.position;
        // The aim point is the player raised 2 units, kept in posGracza for the later shot.
        punkty[1] = new Vector3(mainChar.transform.position.x,mainChar.transform.position.y+2,mainChar.transform.position.z);
        posGracza = new Vector3(mainChar.transform.position.x,mainChar.transform.position.y+2,mainChar.transform.position.z);
        rayLine.SetPositions(punkty);
        if (playerInBox && !globalData.dataGlobal.koniecGry)
        {
            // A shot is scheduled only when the player is in the trigger, within 100 units, and
            // the mech is in mech_idle. Otherwise the mech retries or turns.
            if (Vector3.Distance(transform.position,mainChar.transform.position)<100f)
            {
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("mech_idle"))
                {   
                    Invoke("trafionyGracz",0.5f);
                }else{
                    Invoke("kontroler",0.2f);
                }    
            }else{
                przestanAtakowac();
            }
        }else{
            anim.Play("mech_obrot");
            Invoke("obrocMech",0.3f);
        }
        // Beyond 100 units the attack ends, even if a shot was scheduled above.
        if (Vector3.Distance(transform.position,mainChar.transform.position)>100f)
        {
            przestanAtakowac();
        }
        
        // Keeps the attack loop going: kontroler re-enters its attack branch while attack stays
        // true.
        Invoke("kontroler",1f);
    }

    void trafionyGracz()
    {
        rayLine.enabled = true;
        rayLineTransform.LookAt(posGracza);
        RaycastHit hit;
        // hit.collider is null when nothing is struck.
        Physics.Raycast(rayLineTransform.position, rayLineTransform.TransformDirection(Vector3.forward), out hit);
        punkty[1] = hit.point;
        rayLine.SetPositions(punkty);
        
        // A direct hit freezes the player controller for 0.5 s, while a hit on the two-wheeler
        // only deals damage. Damage is 5 to 9, because the int upper bound is excluded.
        if (hit.collider != null && hit.collider.tag == "Player")
        {
            // The controller is looked up once and cached.
            if (mCh == null)
            {
                mCh = hit.collider.GetComponent<mainCharacterCtrl>();
            }
            mCh.enabled = false;
            Invoke("wlaczChodzenie",0.5f);
            animGracza.Play("bazooka_dostal");
            globalData.dataGlobal.hpGracza(Random.Range(5,10));
        }else if (hit.collider != null && hit.collider.tag == "vehicle_two_wheels")
        {
            if (mCh == null)
            {
                mCh = hit.collider.transform.FindChild("main_character").GetComponent<mainCharacterCtrl>();
            }
            globalData.dataGlobal.hpGracza(Random.Range(5,10));
            animGracza.Play("bazooka_dostal");
        }
        // The flame spawns at hit.point whether or not anything was struck.
        Instantiate(plomienRobota, hit.point, Quaternion.identity);

        if (!globalData.dataGlobal.koniecGry)
        {
            Invoke("kontroler",0.2f);
        }else{
            rayLine.enabled = false;
        }
    }
    void wlaczChodzenie()
    {
        
        mCh.enabled = true;

    }
    void przestanAtakowac()
    {
        attack = false;
        sygnal[0].SetActive(true);
        sygnal[1].SetActive(false);
        CancelInvoke("kontroler");
        InvokeRepeating("kontroler",00f,1.0f);

        CancelInvoke("startAttack");
    }
    

    void OnTriggerEnter(Collider coll)
    {
        if(coll.tag == "Player")
        {
            Debug.Log("gracz jest");
            
            playerInBox = true;           
        }else if(coll.tag == "vehicle_two_wheels")
        {
            Debug.Log("Pojazdjest");
            playerInBox = true;
        } 
    }

    void OnTriggerExit(Collider coll)
    {
        // While naMaszynie is set, only the vehicle leaving clears playerInBox; otherwise only the
        // player leaving does.
        if (!globalData.dataGlobal.naMaszynie)
        { 
            if(coll.tag == "Player")
            {
                playerInBox = false;           
            }
        }else if (globalData.dataGlobal.naMaszynie)
        {
            if(coll.tag == "vehicle_two_wheels")
            {
                playerInBox = false;
                
            }
        }
    }

    void obrocMech()
    {
        szukajGracza = true;
    }
}
